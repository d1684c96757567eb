/*
 * A lazily created singleton component that lets plain C# code run on Unity's Update and
 * FixedUpdate, and that runs delayed callbacks through coroutines. It does this by holding
 * multicast Action delegates. Instance looks up a GameObject named _CustomerUpdateMono and creates
 * the object and the component when they are missing. RequireComponent makes Unity add DontDestroy
 * alongside, so the object survives scene loads. Update handlers are removed late: Unsubscribe
 * only queues them and LateUpdate strips them. FixedUpdate handlers are removed at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(DontDestroy))]
public class CustomerUpdateMono : MonoBehaviour
{
    public static CustomerUpdateMono Instance
    {
        get
        {
            if(_Instance == null)
            {
                GameObject obj = GameObject.Find("_CustomerUpdateMono");
                if(obj == null)
                    obj = new GameObject("_CustomerUpdateMono");
                // A component already on a found object is reused before one is added, so the
                // object does not get a second copy.
                _Instance = obj.GetComponent<CustomerUpdateMono>();
                if(_Instance == null)
                    _Instance = obj.AddComponent<CustomerUpdateMono>();
            }
            return _Instance;
        }
    }

    
    public void Subscribe(Action updateFunction)
    {
        if(updateFunction == null)
            return;

        if(_OnUpdate == null)
            _OnUpdate = updateFunction;
        else
            _OnUpdate += updateFunction;
    }

    
    public void SubscribeFixedUpdate(Action updateFunction)
    {
        if(updateFunction == null)
            return;

        if(_OnFixedUpdate == null)
            _OnFixedUpdate = updateFunction;
        else
            _OnFixedUpdate += updateFunction;
    }

    public void UnsubscribeFixedUpdate(Action updateFunction)
    {
        if(_OnFixedUpdate != null)
            _OnFixedUpdate -= updateFunction;
    }

    /// <summary>
    /// Because removal waits for LateUpdate, a handler unsubscribed before this frame's Update
    /// still runs once more in that Update.
    /// </summary>
    public void Unsubscribe(Action updateFunction)
    {
		// A handler is queued at most once per frame, so a handler subscribed twice keeps one
		// subscription after two Unsubscribe calls in the same frame.
		if (_ActionsClearBuff.Contains (updateFunction)) {
			return;
		}

		_ActionsClearBuff.Add (updateFunction);
    }


	/// <summary>
	/// Awake resets both delegate chains and creates the removal queue that Unsubscribe and
	/// LateUpdate rely on.
	/// </summary>
	private void Awake()
	{
        _OnUpdate = null;
        _OnFixedUpdate = null;

		_ActionsClearBuff = new List<Action>();
	}

	private void Update()
	{
		if(_OnUpdate != null)
			_OnUpdate();
	}

    private void FixedUpdate()
    {
        if(_OnFixedUpdate != null)
            _OnFixedUpdate();
    }

	private void LateUpdate() {
		// While no Update handler is subscribed, queued removals are kept rather than discarded.
		if (_ActionsClearBuff != null && _ActionsClearBuff.Count > 0 && _OnUpdate != null) {
			for (int i = 0; i < _ActionsClearBuff.Count; i++) {
				_OnUpdate -= _ActionsClearBuff [i];
			}
			_ActionsClearBuff.Clear ();
		}
	}

	/// <summary>
	/// Waits t seconds of scaled game time with WaitForSeconds, then calls the callback; a null
	/// callback just ends the coroutine.
	/// </summary>
	public void SetTimer(float t, Action callback) {
		StartCoroutine (OnSetTimer(t, callback));
	}

	IEnumerator<WaitForSeconds> OnSetTimer(float t, Action callback) {
		yield return new WaitForSeconds (t);
		if (callback != null) {
			callback ();
		}
	}
    //===========================================================================
    private static CustomerUpdateMono _Instance;

    private Action _OnUpdate;
    private Action _OnFixedUpdate;

	private List<Action> _ActionsClearBuff;
}
