/*
 * Loads game content from Resources and from asset bundles, and exposes itself as a static
 * instance once Awake runs. Awake also starts a coroutine that drains a queue of deferred loads,
 * one per interval. LoadAssetAsy fills that queue, and the asset managers feed their caches
 * through it. LoadAsset picks the asset type from the path constant it is given. Other members
 * cache UI prefabs, attach copies under a parent, and load scene bundles from the application's
 * jar path; non-additive scene loads first load shared bundles, which stay cached.
 */
using GameCommon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetLoader : MonoBehaviour
{
    public const string Prefix = "Assets/";
    public const string UIPath = "UI/";
    public const string ConfigPath = "ConfigFiles/";
    public const string AudioPath = "Prefabs/Audios/";
    public const string InteractPath = "Prefabs/Items/";//交互物
    public const string PrefabPath = "Prefabs/";//场景相关
    public const string PrefabPathBBT = "Prefabs/Materials/";
    public const string PlayerPath = "Prefabs/Players/";
    public const string PetPath = "Prefabs/Pets/";
    public const string EffectPath = "Prefabs/Effects/";
    /// <summary>
    /// Seconds waited after each queued load; for example, 50 queued loads take at least one second
    /// to drain.
    /// </summary>
    public const float loadInterval = 0.02f;


    /// <summary>
    /// Set in Awake. It stays null until an AssetLoader has woken, and any later one replaces it.
    /// </summary>
    private static AssetLoader _Instance;

    //同步队列
    Queue<System.Action> _loadCache = new Queue<System.Action>();

    /// <summary>
    /// Misses are cached as well: a name with no prefab stores null and is not loaded again.
    /// </summary>
    Dictionary<string, GameObject> _uiCache = new Dictionary<string, GameObject>();

    /// <summary>
    /// Shared scene bundles, kept loaded by file name until ClearSharedAsset unloads them.
    /// </summary>
    Dictionary<string, AssetBundle> _sharedAssetCache = new Dictionary<string, AssetBundle>();
    public static AssetLoader Instance
    {
        get
        {
            return _Instance;
        }
    }

    void Awake()
    {
        _Instance = this;
        StartCoroutine("OnLoadAssetAsy");
    }

    void OnDestroy()
    {
        // Loads still waiting in the queue are dropped here, and their callbacks never run.
        _uiCache.Clear();
        _loadCache.Clear();
    }

    public GameObject LoadUI(string name)
    {
        if (!_uiCache.ContainsKey(name))
        {
            _uiCache[name] = Resources.Load<GameObject>(UIPath + name);
        }
        return _uiCache[name];
    }

    public GameObject LoadPreAsset(string name)
    {
        return Resources.Load<GameObject>(PrefabPath + name);
    }

    public string LoadFile(string name)
    {
        // A missing file makes Resources.Load return null, so reading text throws.
        return Resources.Load<TextAsset>(ConfigPath + name).text;
    }

    IEnumerator OnLoadAssetAsy()
    {
        while (true)
        {
            // At most one queued load runs per interval; when the queue is empty it checks again
            // on the next frame.
            if (_loadCache.Count > 0)
            {
                _loadCache.Dequeue().Invoke();

                yield return new WaitForSeconds(loadInterval);
            }
            else
            {
                yield return null;
            }
        }
    }


    public void LoadAssetAsy(string name, string path, System.Action<UnityEngine.Object> callback)
    {
        // With a null callback the queued action does nothing, so no load happens at all.
        _loadCache.Enqueue(() =>
        {
            if (callback != null)
            {
                callback(LoadAsset(name, path));
            }
        });
    }
    /// <summary>
    /// The path must equal one of the constants above by string value. It selects the type:
    /// TextAsset for config, AudioClip for audio and GameObject for the listed prefab folders. Any
    /// other path returns null.
    /// </summary>
    public UnityEngine.Object LoadAsset(string name, string path)
    {
        UnityEngine.Object o = null;
        if (path == ConfigPath)
        {
            o = Resources.Load<TextAsset>(path + name);
        }
        else if (path == UIPath)
        {
            o = Resources.Load<GameObject>(path + name);
        }
        else if (path == AudioPath)
        {
            o = Resources.Load<AudioClip>(path + name);
        }
        else if (path == InteractPath)
        {
            o = Resources.Load<GameObject>(path + name);
        }
        else if (path == PlayerPath)
        {
            o = Resources.Load<GameObject>(path + name);
        }
        else if (path == EffectPath)
        {
            o = Resources.Load<GameObject>(path + name);
        }
        else if (path == PetPath)
        {
            o = Resources.Load<GameObject>(path + name);
        }
        else if (path == PrefabPath)
        {
            o = Resources.Load<GameObject>(path + name);
        }

        return o;
    }

    public Material LoadMaterial(string name, string path)
    {
        return Resources.Load<Material>(path + name);
    }
    public static GameObject AttachObject(GameObject prefab, GameObject parentObj, bool setLayer = true)
    {
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        return AttachObject_Obj(go, parentObj, setLayer);
    }

    public static GameObject AttachObject_Obj(GameObject go, GameObject parentObj, bool setLayer = true)
    {
        Transform t = parentObj.transform;
        if (t == null)
        {
            return null;
        }

        // Setting parent this way keeps the world scale, so multiplying by the parent's lossy
        // scale restores the original local scale. For example, scale 1 under a parent of scale 2
        // becomes 0.5 on reparenting, then 0.5 times 2 gives 1.
        go.transform.parent = t;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = new Vector3((go.transform.localScale.x) * t.transform.lossyScale.x, (go.transform.localScale.y) * t.transform.lossyScale.y, (go.transform.localScale.z) * t.transform.lossyScale.z);

        if (setLayer)
        {
            NGUITools.SetLayer(go, parentObj.layer);
        }

        return go;
    }

    /// <summary>
    /// The bundle bytes are stored as a TextAsset under Resources/AssetBundles. An asset named
    /// mainAsset is preferred over the bundle's main asset, and the callback runs only when one is
    /// found.
    /// </summary>
    public IEnumerator LoadLocalAsset(string fileName, System.Action<GameObject> callBack = null)
    {
        TextAsset txt = Resources.Load("AssetBundles/" + fileName, typeof(TextAsset)) as TextAsset;

        AssetBundleCreateRequest br = AssetBundle.CreateFromMemory(txt.bytes);

        yield return br;

        UnityEngine.Object prefab;
        if (br.assetBundle.Contains("mainAsset"))
        {
            prefab = br.assetBundle.Load("mainAsset");
        }
        else
        {
            prefab = br.assetBundle.mainAsset;
        }



        if (prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            if (callBack != null)
            {
                callBack(go);
            }
        }
        //unload (false)，意思是释放掉TextAsset文件镜像的内存，但是保留已经加载出来的Assets。

        br.assetBundle.Unload(false);
    }

    public IEnumerator LoadWWWSceneShared(string fileName, System.Action<GameObject> callBack = null)
    {
        // A cached bundle ends the coroutine at once. A failed download is logged and left
        // uncached, so a later call tries again.
        if (_sharedAssetCache.ContainsKey(fileName))
        {
            yield break;
        }

        string url = "jar:file://" + Application.dataPath + "!/assets/" + "AssetBundles/Scene/" + fileName + ".assetbundle";

        WWW www = new WWW(url);

        www.threadPriority = ThreadPriority.Low;

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            yield break;
        }
        yield return www.assetBundle;

        _sharedAssetCache[fileName] = www.assetBundle;
    }
    public void ClearSharedAsset()
    {
        foreach (KeyValuePair<string, AssetBundle> item in _sharedAssetCache)
        {
            item.Value.Unload(true);
        }
        _sharedAssetCache.Clear();
    }

    public IEnumerator LoadWWWScene(string fileName, bool additive, System.Action<GameObject> callBack = null)
    {
        string url = "jar:file://" + Application.dataPath + "!/assets/" + "AssetBundles/Scene/" + fileName + ".assetbundle";

        // A full scene load first waits for the four shared bundles, one after another; an
        // additive load skips them.
        if (!additive)
        {
            string sharedName = "sharedAsset";
            yield return StartCoroutine(LoadWWWSceneShared(sharedName+"_texture", null));
            yield return StartCoroutine(LoadWWWSceneShared(sharedName+"_shader", null));
            yield return StartCoroutine(LoadWWWSceneShared(sharedName+"_fbx", null));
            yield return StartCoroutine(LoadWWWSceneShared(sharedName+"_prefab", null));
        }

        WWW www = new WWW(url);

        www.threadPriority = ThreadPriority.Low;

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debuger.LogError(www.error);
            yield break;
        }

        yield return www.assetBundle;


        // The level that is loaded has the same name as the bundle file.
        if (additive)
        {
            yield return Application.LoadLevelAdditiveAsync(fileName);
        }
        else
        {
            yield return Application.LoadLevelAsync(fileName);
        }
        //unload (false)，意思是释放掉TextAsset文件镜像的内存，但是保留已经加载出来的Assets。
        www.assetBundle.Unload(false);
        // The callback always receives null, and it is not called when the download fails.
        if (callBack != null)
        {
            callBack(null);
        }
    }


    public string LoadStreamText(string fileName)
    {
        string url = "jar:file://" + Application.dataPath + "!/assets/" + fileName + ".txt";

        WWW www = new WWW(url);

        // Busy-waits on the calling thread until the request finishes, which blocks the frame
        // meanwhile.
        while (!www.isDone)
        {
        }

        return www.text;
    }


}
