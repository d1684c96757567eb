/*
 * Streams level scenes into the running game and joins them into one continuous track. Scene ids
 * come from the "SceneList" data table; LoadScenes or LoadBackgrounds queues them, and a coroutine
 * chain (OnLoadScenes → OnLoadScene → OnAddScene) loads each one in turn, claims its SceneRoot and
 * places it. Loaded roots are kept in one list per SceneType, in placement order, and each new
 * root is put at the end mark of the last root in its list. Other code recycles, removes or clears
 * these lists through the public methods, and listens for finished scenes through OnSceneReady.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 场景 加载器
/// </summary>
public class SceneAssetManager : MonoBehaviour
{
    //无功能场景完成回调
    public System.Action<SceneRoot> OnSceneReady;

    /// <summary>
    /// Assigned in Start, so it stays null until this component's first frame.
    /// </summary>
    public static SceneAssetManager Instance = null;

    private void Start()
    {
        Instance = this;

        // Starting state before any group load: group 1 of the Normal type, which GetRandomScene
        // and JoinNewScene read until LoadSceneGroup overwrites them.
        currentGroup = 1;
        currentType = GameCommon.SceneData.SceneType.Normal;
        // The whole scene table is kept in memory; every lookup below filters this list.
        _SceneDataList = GameCommon.DataFileManager.Instance.GetData<GameCommon.SceneData>("SceneList");
    }

    /// <summary>
    /// 场景列表
    /// </summary>
    List<GameCommon.SceneData> _SceneDataList = new List<GameCommon.SceneData>();

    //已加载的场景列表
    private List<SceneRoot> _SceneRootCache = new List<SceneRoot>();
    ///旅途 场景列表
    private List<SceneRoot> _SceneRootCache_Travel = new List<SceneRoot>();
    //奖励 场景列表
    private List<SceneRoot> _SceneRootCache_Reward = new List<SceneRoot>();
    //boss 场景列表

    private List<SceneRoot> _SceneRootCache_Boss = new List<SceneRoot>();

    /// <summary>
    /// Background roots; LoadBackgroundNext cycles this list by moving its first element to the
    /// end.
    /// </summary>
    private List<SceneRoot> _SceneRootCache_BG = new List<SceneRoot>();


    /// <summary>
    /// Returns 0 for a type that matches none of the five lists, such as a combined flag value.
    /// </summary>
    public int GetCacheCount(GameCommon.SceneData.SceneType type)
    {
        if (type == GameCommon.SceneData.SceneType.Normal)
        {
            return _SceneRootCache.Count;
        }
        else if (type == GameCommon.SceneData.SceneType.Travel)
        {
            return _SceneRootCache_Travel.Count;
        }
        else if (type == GameCommon.SceneData.SceneType.Reward)
        {
            return _SceneRootCache_Reward.Count;
        }
        else if (type == GameCommon.SceneData.SceneType.Boss)
        {
            return _SceneRootCache_Boss.Count;
        }
        else if (type == GameCommon.SceneData.SceneType.Background)
        {
            return _SceneRootCache_BG.Count;
        }
        return 0;
    }

    /// <summary>
    /// Gives the root's position in the list for its own type, or -1 if that list lacks it; a type
    /// outside the five cases also returns 0, which is the same as the first index.
    /// </summary>
    public int GetCacheIndex(SceneRoot root)
    {
        GameCommon.SceneData.SceneType type = (GameCommon.SceneData.SceneType)root.type;
        if (type == GameCommon.SceneData.SceneType.Normal)
        {
            return _SceneRootCache.IndexOf(root);
        }
        else if (type == GameCommon.SceneData.SceneType.Travel)
        {
            return _SceneRootCache_Travel.IndexOf(root);
        }
        else if (type == GameCommon.SceneData.SceneType.Reward)
        {
            return _SceneRootCache_Reward.IndexOf(root);
        }
        else if (type == GameCommon.SceneData.SceneType.Boss)
        {
            return _SceneRootCache_Boss.IndexOf(root);
        }
        else if (type == GameCommon.SceneData.SceneType.Background)
        {
            return _SceneRootCache_BG.IndexOf(root);
        }
        return 0;
    }

    /// <summary>
    /// LoadSceneGroup sets this to its groupId argument, so it holds -1 after a load over all
    /// groups.
    /// </summary>
    public int currentGroup { get; set; }

    public GameCommon.SceneData.SceneType currentType { get; set; }
    /// <summary>
    /// Not read or set anywhere in this class.
    /// </summary>
    public SceneRoot SceneRootNow { get; set; }

    /// <summary>
    /// The type is tested as bit flags, so a combined value clears several lists in one call; the
    /// default All reaches all five.
    /// </summary>
    public void Clear(GameCommon.SceneData.SceneType type = GameCommon.SceneData.SceneType.All)
    {
        if ((type & GameCommon.SceneData.SceneType.Normal) > 0)
        {
            for (int cnt = 0; cnt < _SceneRootCache.Count; ++cnt)
            {
                UnLoadScene(_SceneRootCache[cnt]);
            }

            _SceneRootCache.Clear();
        }

        if ((type & GameCommon.SceneData.SceneType.Travel) > 0)
        {
            for (int cnt = 0; cnt < _SceneRootCache_Travel.Count; ++cnt)
            {
                UnLoadScene(_SceneRootCache_Travel[cnt]);
            }
            _SceneRootCache_Travel.Clear();
        }

        if ((type & GameCommon.SceneData.SceneType.Reward) > 0)
        {
            for (int cnt = 0; cnt < _SceneRootCache_Reward.Count; ++cnt)
            {
                UnLoadScene(_SceneRootCache_Reward[cnt]);
            }
            _SceneRootCache_Reward.Clear();
        }

        if ((type & GameCommon.SceneData.SceneType.Boss) > 0)
        {
            for (int cnt = 0; cnt < _SceneRootCache_Boss.Count; ++cnt)
            {
                UnLoadScene(_SceneRootCache_Boss[cnt]);
            }
            _SceneRootCache_Boss.Clear();
        }

        if ((type & GameCommon.SceneData.SceneType.Background) > 0)
        {
            for (int cnt = 0; cnt < _SceneRootCache_BG.Count; ++cnt)
            {
                UnLoadScene(_SceneRootCache_BG[cnt]);
            }
            _SceneRootCache_BG.Clear();
        }

        // Stops every load coroutine still running on this component, so no queued scene lands in
        // a list after it was cleared.
        StopAllCoroutines();

        // Shared assets and unused resources are released only on a full clear, not when the value
        // is a partial flag combination.
        if (type == GameCommon.SceneData.SceneType.All)
        {
            //卸载AssetLoader 中的 sharedAssetDic 
            AssetLoader.Instance.ClearSharedAsset();
            //卸载未使用的
            Resources.UnloadUnusedAssets();
        }
    }

    public void LoadSceneGroup(GameCommon.SceneData.SceneType type, System.Action callback, int groupId = -1)
    {
        currentGroup = groupId;
        currentType = type;
        // The ids are requested with random set to true, so the scenes of the group load in
        // shuffled order and join the track in that order.
        LoadScenes(GetSceneGroup(type, groupId, true), callback);
    }

    public void PreLoadBackground(int groupId, System.Action callback)
    {
        LoadSceneGroup(GameCommon.SceneData.SceneType.Background, callback, groupId);
    }

    /// <summary>
    /// Turns scene ids into a load queue and replaces any queue still running. With ids {4,7,9} and
    /// an empty Normal list, 4 loads as a single level that replaces the current one, 7 and 9 load
    /// additively, and the callback runs only after 9 has been placed.
    /// </summary>
    public void LoadScenes(int[] ids, System.Action callback)
    {
        Queue<LoadData> queue = new Queue<LoadData>();
        for (int i = 0; i < ids.Length; i++)
        {
            var sceneData = GetSceneData(ids[i]);

            LoadData data = new LoadData();
            data.name = sceneData.name;
            data.resName = sceneData.resName;
            // Only the last entry carries the callback, so it fires once the whole batch is in
            // place.
            data.callback = (i == ids.Length - 1) ? callback : null;
            data.type = (int)sceneData.type;
            // The Normal list is checked here even when a different type is loading, so any batch
            // started while it is empty begins with a full level swap.
            if (i == 0 && _SceneRootCache.Count == 0)
            {
                data.additive = false;
            }
            else
            {
                data.additive = true;
            }
            //加载场景跳过的间隔时间 清空了缓存 设置为0 快速加载
            data.interval = 0f;
            queue.Enqueue(data);
        }
        // Stopping by name only affects coroutines that were started by name; this is why the
        // string form of StartCoroutine is used.
        StopCoroutine("OnLoadScenes");
        StartCoroutine("OnLoadScenes", queue);
    }
    //预加载背景资源
    public void LoadBackgrounds(System.Action callback)
    {
        Queue<LoadData> queue = new Queue<LoadData>();
        for (int i = 0; i < 3; i++)
        {
            LoadData data = new LoadData();
      
            data.name = "昆山背景_1";
            data.resName = "xihuadu_BackGround_01";
            data.type = (int)GameCommon.SceneData.SceneType.Background;
            data.additive = true;
            if (i == 2)
            {
                data.callback = callback;
            }
        
            //加载背景跳过的间隔时间
            data.interval = 0f;
            queue.Enqueue(data);
        }
        StopCoroutine("OnLoadBackgrounds");
        StartCoroutine("OnLoadBackgrounds", queue);
    }

    /// <summary>
    /// Runs the queue strictly in order: each OnLoadScene, including its nested OnAddScene,
    /// finishes before the interval wait and the callback, and only then does the next entry start.
    /// </summary>
    System.Collections.IEnumerator OnLoadScenes(Queue<LoadData> data)
    {
        while (data.Count > 0)
        {
            LoadData load = data.Dequeue();

            //初始创建的载入
            yield return StartCoroutine("OnLoadScene", load);

            yield return new WaitForSeconds(load.interval);
            if (load.callback != null)
            {
                load.callback();
            }
        }
    }

    /// <summary>
    /// Same sequencing as OnLoadScenes, but goes through OnLoadBackground, which skips the scene
    /// configuration and asset preloading.
    /// </summary>
    System.Collections.IEnumerator OnLoadBackgrounds(Queue<LoadData> data)
    {
        while (data.Count > 0)
        {
            LoadData load = data.Dequeue();

            //初始创建的载入
            yield return StartCoroutine("OnLoadBackground", load);

            yield return new WaitForSeconds(load.interval);
            if (load.callback != null)
            {
                load.callback();
            }
        }
    }

    /// <summary>
    /// Appends a root to the list for its type and positions it in the chain; a type outside the
    /// five cases is ignored and the root is not tracked.
    /// </summary>
    private void JoinNewScene(SceneRoot newRoot, int type)
    {
        List<SceneRoot> cacheList = new List<SceneRoot>();
        if (type == (int)GameCommon.SceneData.SceneType.Normal)
        {
            cacheList = _SceneRootCache;
        }
        else if (type == (int)GameCommon.SceneData.SceneType.Travel)
        {
            cacheList = _SceneRootCache_Travel;
        }
        else if (type == (int)GameCommon.SceneData.SceneType.Reward)
        {
            cacheList = _SceneRootCache_Reward;
        }
        else if (type == (int)GameCommon.SceneData.SceneType.Boss)
        {
            cacheList = _SceneRootCache_Boss;
        }
        else if (type == (int)GameCommon.SceneData.SceneType.Background)
        {
            cacheList = _SceneRootCache_BG;
        }
        else
        {
            return;
        }


        if (newRoot != null)
        {
            // Chaining: the new root starts at the _endMark of the last root in the same list, so
            // the segments join end to end.
            if (cacheList.Count > 0)
            {
                SceneRoot lastRoot = cacheList.LastOrDefault();
                if (lastRoot._endMark == null)
                {
                    Debuger.LogError("_endMark is null!");
                }
                newRoot.transform.position = lastRoot._endMark.position;
                newRoot.transform.rotation = lastRoot._endMark.rotation;

                // This checks currentType, the type of the last group load, not the type of the
                // root being placed. During Travel it keeps the x and y angles and picks a random
                // roll between -180 and 180 degrees.
                if (currentType == GameCommon.SceneData.SceneType.Travel)
                {
                    Quaternion rotate = Quaternion.Euler(newRoot.transform.eulerAngles.x, newRoot.transform.eulerAngles.y,
                        UnityEngine.Random.Range(-180, 180));
                    newRoot.transform.rotation = rotate;
                }
            }
            else
            {
                //背景场景
                newRoot.transform.position = Vector3.zero;
                newRoot.transform.rotation = Quaternion.identity;
            }

            cacheList.Add(newRoot);
        }
        else
        {
            Debuger.LogError("Not Find SceneRoot!sceneName = " + newRoot.ResName);
        }
    }
    //添加随机场景（缓冲区）
    public void LoadSceneAuto(int group = -1)
    {
        GameCommon.SceneData data = GetRandomScene(group);
        StartCoroutine("OnLoadScene", new LoadData() { name = data.name, resName = data.resName, additive = true, type = (int)data.type });
    }

    /// <summary>
    /// Loads one more scene by id, which goes through LoadScenes and so replaces any queue still
    /// running, then moves the oldest background forward.
    /// </summary>
    public void LoadSceneNext(int id)
    {
        LoadScenes(new int[] { id }, null);
        LoadBackgroundNext();
    }

    /// <summary>
    /// Recycles a background. With the list A, B, C, A is moved to C's end mark and the list
    /// becomes B, C, A. With one background, first and last are the same root, so it moves to its
    /// own end mark.
    /// </summary>
    public void LoadBackgroundNext()
    {
        SceneRoot next = _SceneRootCache_BG.FirstOrDefault();

        if (next != null)
        {
            if (_SceneRootCache_BG.Count > 0)
            {
                SceneRoot lastroot = _SceneRootCache_BG.LastOrDefault();
                if (lastroot._endMark == null)
                {
                    Debuger.LogError("_endMark is null!");
                }
                next.transform.position = lastroot._endMark.position;
                next.transform.rotation = lastroot._endMark.rotation;
            }
            _SceneRootCache_BG.RemoveAt(0);
            _SceneRootCache_BG.Add(next);
        }
        else
        {
            Debuger.LogError("Not Find SceneRoot!");
        }
    }

    //冒险界面，每隔一段时间增加自身的场景，避免缓冲区加载资源
    public void LoadSceneAuto_Cache()
    {

        SceneRoot data = GetNextSceneFromCache();

        StartCoroutine("OnAddScene", data);
    }



    /// <summary>
    /// Shared by OnLoadScene, OnLoadBackground and Update; the two loaders set it only for
    /// non-additive loads.
    /// </summary>
    AsyncOperation asy;
    LoadData current_data = null;
    //载入场景
    System.Collections.IEnumerator OnLoadScene(LoadData data)
    {
        // Low background loading priority lets async loads run with less impact on frame time.
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        if (data.additive)
        {
            yield return Application.LoadLevelAdditiveAsync(data.resName);
        }
        else
        {
            yield return asy = Application.LoadLevelAsync(data.resName);
            //加载特效资源
            yield return StartCoroutine(EffectAssetManager.Instance.PreLoadAsset());
            //加载交互资源
            yield return StartCoroutine(InteractAssetManager.Instance.PreLoadAsset());
        }

        // Called with resName, so the claimed root's ResName holds the resource name, which is the
        // value FindRootInCache compares against.
        SceneRoot root = FindLoadedScene(data.resName, data.type);

        // Batches the new root's static geometry right after it is found; OnAddScene batches again
        // after shore creation.
        StaticBatchingUtility.Combine(root.gameObject);
        yield return StartCoroutine("OnAddScene", root);
    }
    //载入背景
    System.Collections.IEnumerator OnLoadBackground(LoadData data)
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        if (data.additive)
        {
            yield return Application.LoadLevelAdditiveAsync(data.resName);
        }
        else
        {
            yield return asy = Application.LoadLevelAsync(data.resName);
        }

        SceneRoot root = FindLoadedScene(data.resName, data.type);

        StaticBatchingUtility.Combine(root.gameObject);
        yield return StartCoroutine("OnAddBackground", root);
    }

    /// <summary>
    /// When current_data is set, starts its load at priority 0 if no operation is stored in asy,
    /// then clears both fields once that operation reports done.
    /// </summary>
    void Update()
    {
        if (current_data == null)
            return;
        if (asy == null)
        {
            if (current_data.additive)
            {
                asy = Application.LoadLevelAdditiveAsync(current_data.resName);
            }
            else
            {
                asy = Application.LoadLevelAsync(current_data.resName);
            }
            asy.priority = 0;
        }

        if (!asy.isDone)
            return;
        asy = null;
        current_data = null;
    }

    /// <summary>
    /// Order matters: the root is placed and configured first, then after 0.1 s a shore is built or
    /// removed, and one frame later geometry is batched and listeners are told the scene is ready.
    /// </summary>
    System.Collections.IEnumerator OnAddScene(SceneRoot root)
    {
        JoinNewScene(root, root.type);

        ConfigScene(root);
        yield return new WaitForSeconds(0.1f);
        {
            var shore = root.GetComponentInChildren<ShoreCreator>();
            // HasCreated stops a recycled root that comes back through LoadSceneAuto_Cache from
            // building its shore a second time.
            if (shore && !shore.HasCreated)
            {
                // On Low quality the shore object is destroyed instead of built.
                if (RuntimeGlobalValue.QALevel != RuntimeGlobalValue.QualityLevel.Low)
                {
                    shore.CreateShore();
                }
                else
                {
                    Destroy(shore.gameObject);
                }
            }
        }

        yield return null;
        StaticBatchingUtility.Combine(root.gameObject);
        // The event name is a string key; listeners get the root as the payload.
        GlobalEvent.Instance.Notify("Load_Interact_Objects", root);
        if (OnSceneReady != null)
        {
            OnSceneReady(root);
        }
    }

    System.Collections.IEnumerator OnAddBackground(SceneRoot root)
    {
        JoinNewScene(root, root.type);

        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// The default index 0 removes the oldest root in placement order; an index outside the list
    /// throws from the list indexer. A type outside the five cases does nothing.
    /// </summary>
    public void RemoveCache(GameCommon.SceneData.SceneType type, int idx = 0)
    {
        if (type == GameCommon.SceneData.SceneType.Normal)
        {
            UnLoadScene(_SceneRootCache[idx]);
            _SceneRootCache.RemoveAt(idx);
        }
        else if (type == GameCommon.SceneData.SceneType.Travel)
        {
            UnLoadScene(_SceneRootCache_Travel[idx]);
            _SceneRootCache_Travel.RemoveAt(idx);
        }
        else if (type == GameCommon.SceneData.SceneType.Reward)
        {
            UnLoadScene(_SceneRootCache_Reward[idx]);
            _SceneRootCache_Reward.RemoveAt(idx);
        }
        else if (type == GameCommon.SceneData.SceneType.Boss)
        {
            UnLoadScene(_SceneRootCache_Boss[idx]);
            _SceneRootCache_Boss.RemoveAt(idx);
        }
        else if (type == GameCommon.SceneData.SceneType.Background)
        {
            UnLoadScene(_SceneRootCache_BG[idx]);
            _SceneRootCache_BG.RemoveAt(idx);
        }
    }
    /// <summary>
    /// In EndlessMode the object is destroyed after a 0.5 s delay; otherwise it is destroyed at the
    /// end of the current frame.
    /// </summary>
    void UnLoadScene(SceneRoot root)
    {
        if (GameFlow.Instance.CurrentState == (long)GameState.EndlessMode)
        {
            Destroy(root.gameObject, 0.5f);
        }
        else
        {
            Destroy(root.gameObject);
        }
    }

    /// <summary>
    /// Finds the newly loaded root by taking the first SceneRoot in the scene whose ResName is
    /// still empty. Stamping it with a name and type marks it as claimed, so the next load cannot
    /// take it again.
    /// </summary>
    public SceneRoot FindLoadedScene(string name, int type)
    {
        SceneRoot[] roots = GameObject.FindObjectsOfType(typeof(SceneRoot)) as SceneRoot[];

        SceneRoot find = null;
        for (int i = 0; i < roots.Length; i++)
        {
            if (roots[i].ResName == string.Empty)
            {
                find = roots[i];
                break;
            }
        }
        find.ResName = name;
        find.type = type;
        return find;
    }

    /// <summary>
    /// Both the name and the type must match; roots are compared by the ResName written in
    /// FindLoadedScene.
    /// </summary>
    public SceneRoot FindRootInCache(string name, GameCommon.SceneData.SceneType type)
    {
        if (type == GameCommon.SceneData.SceneType.Normal)
        {
            return _SceneRootCache.Find(o => o.ResName == name && o.type == (int)type);
        }
        else if (type == GameCommon.SceneData.SceneType.Travel)
        {
            return _SceneRootCache_Travel.Find(o => o.ResName == name && o.type == (int)type);
        }
        else if (type == GameCommon.SceneData.SceneType.Reward)
        {
            return _SceneRootCache_Reward.Find(o => o.ResName == name && o.type == (int)type);
        }
        else if (type == GameCommon.SceneData.SceneType.Boss)
        {
            return _SceneRootCache_Boss.Find(o => o.ResName == name && o.type == (int)type);
        }
        else if (type == GameCommon.SceneData.SceneType.Background)
        {
            return _SceneRootCache_BG.Find(o => o.ResName == name && o.type == (int)type);
        }
        return null;
    }

    /// <summary>
    /// Draws from all but the last two Normal roots; with 5 cached roots Random.Range(0, 3) yields
    /// an index from 0 to 2. The bounds check returns null when the result falls outside the list.
    /// </summary>
    public SceneRoot GetNextSceneFromCache()
    {
        // Reseeds Unity's global random generator from whole seconds since startup, which also
        // affects other users of UnityEngine.Random.
        UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup);
        int rand = UnityEngine.Random.Range(0, _SceneRootCache.Count - 2);

        if (rand >= 0 && rand < _SceneRootCache.Count)
        {
            SceneRoot root = _SceneRootCache[rand];
            _SceneRootCache.RemoveAt(rand);
            return root;
        }
        return null;
    }

    /// <summary>
    /// Filters by currentType, and by group unless group is -1. If nothing matches, the list is
    /// empty, Range(0, 0) gives 0, and the indexer throws.
    /// </summary>
    public GameCommon.SceneData GetRandomScene(int group = -1)
    {
        UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup);

        List<GameCommon.SceneData> list;
        if (group == -1)
        {
            list = _SceneDataList.FindAll(f => f.type == currentType);
        }
        else
        {
            list = _SceneDataList.FindAll(f => f.group == group && f.type == currentType);
        }

        int index = UnityEngine.Random.Range(0, list.Count);

        return list[index];
    }

    public int[] GetSceneGroup(GameCommon.SceneData.SceneType type, int groupId = -1, bool random = false)
    {
        List<int> ids = new List<int>();
        // FindAll returns an empty list rather than null, so an unmatched type or group yields an
        // empty array.
        var list = groupId == -1 ? _SceneDataList.FindAll(f => f.type == type) : _SceneDataList.FindAll(f => f.group == groupId && f.type == type);

        if (list != null)
        {
            for (int n = list.Count, i = 0; i < n; i++)
            {
                ids.Add(list[i].id);
            }
        }
        // Without random, the ids keep the order in which they appear in the SceneList data.
        if (random)
        {
            ids.RandomList();
        }

        return ids.ToArray();
    }

    /// <summary>
    /// Returns null for an unknown id; LoadScenes reads fields from the result without checking it.
    /// </summary>
    public GameCommon.SceneData GetSceneData(int id)
    {
        return _SceneDataList.Find(f => f.id == id);
    }

    public GameCommon.SceneData GetSceneData(string name)
    {
        return _SceneDataList.Find(f => f.name == name);
    }

    /// <summary>
    /// Runs on each root that passes through OnAddScene: it attaches a SceneStartPoint interact
    /// item at the root's origin and strips the camera rig and light the scene carries.
    /// </summary>
    void ConfigScene(SceneRoot root)
    {
        ScenceInteractItem item = ScenceInteractObjectManager.Instance.CreatItem(GameCommon.InteractItemType.SceneStartPoint, root.transform.position, -1);
        item.sRoot = root;
        item.transform.parent = root.transform;
        item.transform.localPosition = Vector3.zero;

        if (root.Main_Camera)
        {
            // Destroys the camera's parent object, not only the camera, and clears the reference
            // so a later call for a recycled root skips this step.
            Destroy(root.Main_Camera.transform.parent.gameObject);
            root.Main_Camera = null;
        }

        if (root.Directional_light)
        {
            Destroy(root.Directional_light.gameObject);
        }

        // Exact, case-sensitive comparison with the device name; for that device two shaders are
        // replaced with the built-in vertex-lit cutout shader on every material under the root.
        if (SystemInfo.graphicsDeviceName.Equals("adreno 205"))
        {
            Helper.ForEachMaterial(root.gameObject, delegate(Material mat)
            {
                if (mat.shader.name == "Custom/DoubleSides/Bumped Diffuse Lighted" || mat.shader.name == "Transparent/Cutout/Soft Edge Unlit")
                {
                    mat.shader = Shader.Find("Transparent/Cutout/VertexLit");
                }
            });
        }

        //场景默认关闭雾特效
        RenderSettings.fog = false;
    }
    /// <summary>
    /// 加载参数
    /// </summary>
    public class LoadData
    {
        public string name = string.Empty;
        public string resName = string.Empty;
        /// <summary>
        /// False makes OnLoadScene replace the current level and run the asset preloads; true adds
        /// the level beside what is already loaded.
        /// </summary>
        public bool additive;
        public bool loadInteract = true;
        /// <summary>
        /// Holds a SceneType as an int; FindLoadedScene writes it onto the claimed root, and it
        /// chooses the cache list.
        /// </summary>
        public int type = (int)GameCommon.SceneData.SceneType.Normal;
        public System.Action callback;
        /// <summary>
        /// Seconds to wait after this entry is placed and before its callback; the loaders above
        /// always set it to 0.
        /// </summary>
        public float interval = 0;
    }
}
