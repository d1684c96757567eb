/*
 * Maps string keys to WhiteCat path objects. Each WCPair holds a key and a GameObject, and Reload
 * caches that object's BezierPath and TweenInterpolator components in non-serialized fields.
 * DataOwner_WhiteCat keeps the serialized list, is loaded once from a Resources prefab and cached
 * in a static, and looks pairs up by key.
 */
using System.Collections.Generic;
using UnityEngine;
using WhiteCat;

[System.Serializable]
public class WCPair
{
    public string key;
    public GameObject path;

    [System.NonSerialized]
    public BezierPath bezierPath;
    [System.NonSerialized]
    public TweenInterpolator tweenInterpolator;

	#region logic
	/// <summary>
	/// The cached components are not serialized, so this must run before they are read; with no
	/// path the fields are left as they were.
	/// </summary>
	public void Reload() {
		if(path==null){
			return;
		}
		bezierPath = path.GetComponent<BezierPath>();
		tweenInterpolator = path.GetComponent<TweenInterpolator>();

	}
	#endregion
}

/// <summary>
/// 白猫的数据管理索引
/// </summary>
public class DataOwner_WhiteCat : MonoBehaviour
{
    static DataOwner_WhiteCat _InstanceObj = null;

    [SerializeField]
    private List<WCPair> data = new List<WCPair>();

    public List<string> Keys
    {
        get
        {
            var rtnList = new List<string>();
            if (data.Count > 0)
            {
                data.ForEach(o => rtnList.Add(o.key));
            }
            return rtnList;
        }
    }

    public void SaveDataInEditor(string key,GameObject sObj)
    {
    }

    public void LoadDataInEditor(string key, GameObject tObj)
    {
    }

    public WCPair this[string key]
    {
        get
        {
            // Returns the first pair with a matching key, or null when none matches.
            return data.Find(f => f.key == key);
        }
        set
        {

        }
    }

    public static DataOwner_WhiteCat InstanceObj
    {
        get
        {
            if (_InstanceObj == null)
                _InstanceObj = Resources.Load<GameObject>("WhiteCatData/WhiteCatIndex").GetComponent<DataOwner_WhiteCat>();

            return _InstanceObj;
        }
    }

    public void ClearNoUse()
    {
    }

    public static T[] GetAtPath<T>(string path)
    {
        return new T[0];
    }

    private void SaveIndex()
    {
    }
}
