/*
 * Generic base that gives each MonoBehaviour subclass one shared instance. The instance getter
 * reuses the registered or scene object, or else creates a new GameObject carrying the component
 * and calls Init on it. Awake registers the first instance to wake, and quitting clears the
 * reference.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
	private static T m_Instance;

	protected MonoSingleton () { }

	/// <summary>
	/// Gets the Instance of the MonoBehaviour
	/// Provides always a valid instance
	/// </summary>
    public static T instance {
        get{
            if(m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if(m_Instance == null)
                {
                    m_Instance = new GameObject(  "Singleton of " + typeof(T).ToString(), typeof(T) ).GetComponent<T>();
                    m_Instance.Init() ; // m_Instance's Awake may not be called yet.
                }
            }
            return m_Instance;
        } 
    }

	/// <summary>
	/// Later instances leave the stored reference unchanged.
	/// </summary>
	private void Awake() {
		if (m_Instance == null) {
			m_Instance = this as T;
		}
	}

	/// <summary>
	/// Dummy method to allow a subclass to initialize the instance when a new one is created (use it instead of a Awake method)
	/// </summary>
	public virtual void Init (){}

   
	/// <summary>
	/// Release the singleton { call when the app quit }
	/// </summary>
    private void OnApplicationQuit() {
        m_Instance = null  ;
	}
}
