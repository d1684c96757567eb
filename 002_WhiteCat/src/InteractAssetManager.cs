/*
 * Keeps pools of inactive instances of interactable item models, parked under one root object.
 * PreLoadAsset requests every resource named in InteractConfig; as each one loads, it makes a pool
 * with one copy and records that copy's scale. CreateItem takes a copy from its pool and activates
 * it at a position. RecycleItem returns a model to its pool, restoring the saved scale, and
 * destroys the item that carried it.
 */
using System.Collections.Generic;
using GameCommon;
using UnityEngine;

public class InteractAssetManager : AssetBufferBase
{
    /// <summary>
    /// Created on first use by PushInPool and shared by all pools.
    /// </summary>
    public GameObject cacheRoot;
    public Dictionary<string, Queue<GameObject>> itemCache = new Dictionary<string, Queue<GameObject>>();
    /// <summary>
    /// The scale of the first copy of each model, reapplied on every push, since reparenting can
    /// change local scale.
    /// </summary>
    public Dictionary<string, Vector3> savedScaleDict = new Dictionary<string, Vector3>();

    public static InteractAssetManager Instance { get; private set; }

    public InteractAssetManager() { }

    static InteractAssetManager()
    {
        Instance = new InteractAssetManager();
    }

    protected override void LoadAsset(string name, System.Action<UnityEngine.Object> callback, bool isUrgent, bool insertTop)
    {
        AssetLoader.Instance.LoadAssetAsy(name, AssetLoader.InteractPath, (o) =>
        {
            if (callback != null) callback(o);
        });
    }


    public System.Collections.IEnumerator PreLoadAsset()
    {
        List<InteractConfig> configs = DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");
        List<string> nameList = new List<string>();
        foreach (InteractConfig config in configs)
        {
            foreach (var res in config.resList)
            {
                if (string.IsNullOrEmpty(res)) continue;
                nameList.Add(res);
            }
        }

        itemCache.Clear();
        int nameListCount = nameList.Count;
        for (int i = 0; i < nameListCount; ++i)
        {
            GetAsset(nameList[i], (obj) =>
                          {
                              if (!obj) return;
                              // Pools are keyed by the loaded asset's name, and each one starts
                              // with a single inactive copy.
                              itemCache[obj.name] = new Queue<GameObject>();

                              GameObject go = GameObject.Instantiate(obj) as GameObject;
                              go.name = obj.name;
                              savedScaleDict[go.name] = go.transform.localScale;
                              PushInPool(go);
                          });
        }
        // The wait is 0.02 seconds per name, matching AssetLoader's interval, and does not check
        // that the loads finished.
        yield return new WaitForSeconds(0.02f * nameList.Count);
    }

    //这方法用于cache缓存后没有恢复模型位置 下次一使用就看不见模型
    public GameObject CreateItem(string modelName, Vector3 initPos = default(Vector3))
    {
        // A name without a pool gets a new empty placeholder object, which is not pooled.
        if (!itemCache.ContainsKey(modelName))
        {
            return new GameObject("Use No Config Model:" + modelName);
        }
        // When only one copy is left, a clone is pushed first so the pool never empties: 1 becomes
        // 2, and the dequeue leaves 1.
        if (itemCache[modelName].Count == 1)
        {
            GameObject go = GameObject.Instantiate(itemCache[modelName].Peek()) as GameObject;
            go.name = modelName;
            PushInPool(go);
        }

        // The returned object stays parented under the pool root.
        GameObject obj = itemCache[modelName].Dequeue();
        obj.transform.position = initPos;
        obj.SetActive(true);
        return obj;
    }

    private void PushInPool(GameObject go)
    {
        // go.name must already be a pool key, or the enqueue below throws.
        if (cacheRoot == null) cacheRoot = new GameObject("_SIPoolingRoot");
        go.transform.parent = cacheRoot.transform;

        if (savedScaleDict.ContainsKey(go.name))
        {
            go.transform.localScale = savedScaleDict[go.name];
        }
        go.SetActive(false);
        itemCache[go.name].Enqueue(go);
    }

    // 提取物体时重置物体参数
    private void PullOutPool(string name)
    {

    }

    public void RecycleItem(ScenceInteractItem sii)
    {
        // 模型资源回到资源池
        if (sii.modelObj != null && itemCache.ContainsKey(sii.modelObj.name))
        {
            // Pushing first reparents the model under the pool root, so it survives the Destroy of
            // the item's GameObject if it was a child of it.
            PushInPool(sii.modelObj);
        }

        if (sii)
        {
            GameObject.Destroy(sii.gameObject);
        }
    }

    public void RecycleItem(GameObject obj)
    {
        if (!obj) return;


        // Objects without a ScenceInteractItem are destroyed, not pooled.
        ScenceInteractItem si = obj.GetComponent<ScenceInteractItem>();

        if (si)
        {
            RecycleItem(si);
        }
        else
        {
            GameObject.Destroy(obj);
        }
    }

    public void RecycleItem(GameObject obj, float delay)
    {
        // The delayed call passes through the null check above, so an object destroyed in the
        // meantime is ignored.
        CustomerUpdateMono.Instance.SetTimer(delay, () =>
        {
            RecycleItem(obj);
        });
    }
}
