/*
 * Spawns a scene's interactive items from cached placement data and, in endless mode, streams them
 * in and out around the player. A scene-load event starts the AddObjects coroutine, which creates
 * one GameObject per cached item. Jump mushrooms, and every item outside endless mode, are
 * configured at once under the scene root. The rest wait in readyQueue with a deferred DoLoad.
 * Each LateUpdate loads the head of readyQueue once it is within forwardMax ahead of the player,
 * and recycles the head of doneQueue once it is more than backMax behind. Loaded items pass
 * through ConfigMode, which attaches the behaviour component that matches their type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCommon;
using UnityEngine;
using Debug = UnityEngine.Debug;

[RequireComponent(typeof(DontDestroy))]
public class ScenceInteractObjectManager : MonoBehaviour
{
    /// <summary>
    /// Orders items by ascending position.z; for example, z values 4, 1, 3 sort to 1, 3, 4, and
    /// equal z compares as 0.
    /// </summary>
    public class ZOrderComparer : IComparer<InteractItem>
    {
        public int Compare(InteractItem x, InteractItem y)
        {
            float z1 = x.position.z;
            float z2 = y.position.z;

            if (z1 > z2)
                return 1;
            else if (z1 < z2)
                return -1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Load distance ahead of the player in world z. An item at z 111 loads once the player is
    /// beyond z 99, since 111 - 100 = 11 is under 12.
    /// </summary>
    public const int forwardMax = 12;

    /// <summary>
    /// Set in Start, so Instance stays null until this component has started.
    /// </summary>
    private static ScenceInteractObjectManager _Instance = null;

    public static ScenceInteractObjectManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    /// <summary>
    /// Placement data per scene file, looked up by resName in AddObjects; Start seeds it with one
    /// new entry.
    /// </summary>
    public List<DataOwner_InteractItem> _DataCache = new List<DataOwner_InteractItem>();
    private List<InteractConfig> _InteractDefines = new List<InteractConfig>();
    /// <summary>
    /// Endless-mode items waiting to load, in the order AddObject created them; only the head is
    /// tested each frame.
    /// </summary>
    private Queue<ScenceInteractItem> readyQueue = new Queue<ScenceInteractItem>();
    /// <summary>
    /// Loaded items waiting to be recycled once they are left behind; the DoLoad delegate moves
    /// items here from readyQueue.
    /// </summary>
    private Queue<ScenceInteractItem> doneQueue = new Queue<ScenceInteractItem>();

    /// <summary>
    /// Distance behind the player, in world z, past which a loaded item is recycled.
    /// </summary>
    private int backMax = 10;

    /// <summary>
    /// Per-load counter for item ids; AddObjects resets it so each scene's items are numbered from
    /// 1.
    /// </summary>
    private static int _Guid = 0;
    /// <summary>
    /// Lazily created parent for deferred endless-mode items; Clear destroys it and the next
    /// AddObject makes a new one.
    /// </summary>
    private GameObject allRoot;
    private Transform mTrans;

    /// <summary>
    /// Caches the local player's transform on first read, so GameFlow must already have a local
    /// player object by then.
    /// </summary>
    public Transform playerTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = GameFlow.Instance.LocalPlayerObj.transform;
            }
            return mTrans;
        }
    }
    /// <summary>
    /// Registers the singleton, loads the InteractConfig table used by GetObjectConfig and starts
    /// listening for scene-load requests.
    /// </summary>
    void Start()
    {
        _Instance = this;
        _DataCache.Add(new DataOwner_InteractItem());
        _InteractDefines = DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");
        GlobalEvent.Instance.Subscribe("Load_Interact_Objects", OnEvent);
    }

    void OnDestroy()
    {
        GlobalEvent.Instance.Unsubscribe("Load_Interact_Objects", OnEvent);
    }

    /// <summary>
    /// Starts AddObjects by name. The payload is cast with as, so anything other than a SceneRoot
    /// arrives as null.
    /// </summary>
    void OnEvent(string eventId, object para)
    {
        if (eventId == "Load_Interact_Objects")
        {
            StartCoroutine("AddObjects", para as SceneRoot);
        }
    }

    /// <summary>
    /// Runs only in endless mode with a local player. It loads and recycles at most one item per
    /// frame, each from its queue's head, so items behind a head wait even if they are already in
    /// range.
    /// </summary>
    void LateUpdate()
    {
        if (GameFlow.Instance == null)
            return;
        if (GameFlow.Instance.LocalPlayerObj == null)
            return;
        if (GameFlow.Instance.CurrentState == (long)GameState.EndlessMode)
        {
            if (readyQueue.Count != 0)
            {
                ScenceInteractItem item = readyQueue.Peek();
                // Example: player at z 100 and item at z 111 gives 11, under forwardMax, so DoLoad
                // configures the item and shifts it to doneQueue.
                if (item.worldPos.z - playerTransform.position.z < forwardMax)
                {
                    item.DoLoad();
                }
            }

            if (doneQueue.Count != 0)
            {
                ScenceInteractItem item = doneQueue.Peek();
                // A destroyed item compares equal to null under Unity's object equality, so it is
                // simply dropped from the queue.
                if (item == null)
                {
                    doneQueue.Dequeue();
                }
                else if (playerTransform.position.z - item.worldPos.z> backMax)
                {
                    // Example: player at z 100 and item at z 89 gives 11, over backMax, so the
                    // item goes back to InteractAssetManager and leaves the queue.
                    InteractAssetManager.Instance.RecycleItem(item);
                    doneQueue.Dequeue();
                }
            }
        }
    }

    /// <summary>
    /// Empties both queues without recycling their items, then destroys the shared root, which
    /// takes the deferred items parented to it along with it.
    /// </summary>
    public void Clear()
    {
        readyQueue.Clear();
        doneQueue.Clear();

        GameObject.Destroy(allRoot);
    }

    IEnumerator AddObjects(SceneRoot sRoot)
    {
        // Yields one frame, then builds every item of the scene within a single frame.
        yield return null;
        _Guid = 0;
        string fileName = "InteractObjects_" + sRoot.ResName;
        Debuger.Log("load file :" + fileName);
        // find cache
        DataOwner_InteractItem iiContainer = _DataCache.Find(ii => ii.resName == fileName);

        // A cache entry named "InteractObjects_" plus the scene's ResName must exist. Its items
        // are created in stored order, which is also the order readyQueue releases them.
        foreach (DataOwner_InteractItem.InteractItemWrapper p in iiContainer.items)
        {
            AddObject(p.GetII(), sRoot);
        }
        // Fires once all items are created or queued, before any deferred endless-mode item has
        // actually loaded.
        GlobalEvent.Instance.Notify("Event_Load_Scene_Ok_G", null);
    }

    /// <summary>
    /// Gives each new item a fresh id and its scene root. Its world position is the stored local
    /// position transformed by the scene root.
    /// </summary>
    void AddObject(InteractItem ii, SceneRoot sRoot)
    {
        if (sRoot == null)
        {
            return;
        }
        if (allRoot == null)
        {
            allRoot = new GameObject("_ScenceInteractObjects");
        }

        GameObject iio = new GameObject("[Interact Item]");

        ScenceInteractItem item_obj = iio.AddComponent<ScenceInteractItem>();
        item_obj.id = ++_Guid;
        item_obj.sRoot = sRoot;
        // for edit 
        if (ii.type == InteractItemType.JumpMushroom || GameFlow.Instance.CurrentState != (long)GameState.EndlessMode)
        {
            // Immediate path: the item is parented under the scene root so it moves with it,
            // configured now, and never enters either queue.
            iio.transform.parent = sRoot.transform;
            item_obj.worldPos = sRoot.transform.TransformPoint(ii.position.ToUnityVector3());
            item_obj.InnerData = ii;
            ConfigMode(item_obj);
        }
        else
        {
            iio.transform.parent = allRoot.transform;
            item_obj.worldPos = sRoot.transform.TransformPoint(ii.position.ToUnityVector3());
            // Deferred path: data and behaviour are attached only when DoLoad runs. DoLoad
            // dequeues readyQueue's head without checking, so it must only be called on the head
            // item, as LateUpdate does.
            item_obj.DoLoad = delegate
            {
                item_obj.InnerData = ii;
                ConfigMode(item_obj);
                doneQueue.Enqueue(readyQueue.Dequeue());
            };
            readyQueue.Enqueue(item_obj);
        }
    }

    /// <summary>
    /// Returns the first config whose type matches, or null if none does.
    /// </summary>
    public InteractConfig GetObjectConfig(InteractItemType t)
    {
        return _InteractDefines.Find(c => c.type == t);
    }

    /// <summary>
    /// Attaches the component for the item's type; coin, copper and silver groups, and types not
    /// listed, get nothing extra.
    /// </summary>
    void ConfigMode(ScenceInteractItem item)
    {
        if (item == null)
        {
            return;
        }

        InteractItemType type = item.InnerData.type;
        switch (type)
        {
            case InteractItemType.Missile:
                item.gameObject.AddComponent<MissileControl>();
                break;
            case InteractItemType.ArmourMonster:
                item.gameObject.AddComponent<ArmourMonsterControl>();
                break;
            case InteractItemType.SmallMonster:
            case InteractItemType.BigMonster:
            case InteractItemType.MagicMissile:
            case InteractItemType.Meteorolite:
                item.gameObject.AddComponent<MonsterControl>();
                break;
            case InteractItemType.Acanthosphere:
                item.gameObject.AddComponent<AcanthosphereControl>();
                break;
            case InteractItemType.TreasureBox:
                // Treasure boxes rock without end: a shake of 50 on x over 1 second, ping-ponged
                // with linear easing.
                Hashtable param = new Hashtable(); 
                param.Add("x", 50);
                param.Add("time", 1f);
                param.Add("looptype", iTween.LoopType.pingPong);
                param.Add("easeType", iTween.EaseType.linear);
                iTween.ShakeRotation(item.gameObject, param);
                break;
            case InteractItemType.CoinsGroup:
            case InteractItemType.CoppersGroup:
            case InteractItemType.SilversGroup:
                break;
            case InteractItemType.Transport:
                item.gameObject.AddComponent<TransportControl>();
                break;
            case InteractItemType.SilverCoin:
                string timeStr = item.InnerData.simpleData;
                break;
            default:
                break;
        }
    }

    // 查找指定类型物品
    public List<ScenceInteractItem> GetItemsByType(InteractItemType type, SceneRoot root = null)
    {
        List<ScenceInteractItem> ret = new List<ScenceInteractItem>();
        return ret;
    }

    // 创建自定义物体
    public ScenceInteractItem CreatItem(InteractItemType itemType, Vector3 worldPos, int modelId = -1)
    {
        // Builds a standalone item at worldPos with zero local offset, unit scale and a collider
        // param. It joins no queue or root, so the caller owns its lifetime.
        ScenceInteractItem item = new GameObject("CreatItem").AddComponent<ScenceInteractItem>();
        InteractItem ii = new InteractItem();
        ii.type = itemType;
        // -1 means no model was chosen and maps to model 0.
        ii.modelId = modelId == -1 ? 0 : modelId;
        ii.position = new InteractVector3<float>(0, 0, 0);
        ii.rotation = new InteractVector3<float>(0, 0, 0);
        ii.scale = new InteractVector3<float>(1, 1, 1);
        ii.AddParam<IIParam_Collider>();
        item.InnerData = ii;
        item.transform.position = worldPos;
        if (itemType == InteractItemType.FullScreenCoin)
        {
            // Needs a BoxCollider on the object by this point; the full-screen coin's collider is
            // widened to 20 by 20 and 0.2 deep.
            item.gameObject.GetComponent<BoxCollider>().size = new Vector3(20.0f, 20.0f, 0.2f);
        }
        return item;
    }

    /// <summary>
    /// Rolls 0 to 4, because Range's int upper bound is exclusive. 0 gives a Shield and 3 an
    /// EnergyFind, both 0.8 below startPos; the other three rolls return null, so callers must
    /// handle null.
    /// </summary>
    public ScenceInteractItem CreateRandomItem(Vector3 startPos)
    {
        ScenceInteractItem si = null;
        int r = UnityEngine.Random.Range(0, 5);
        switch (r)
        {
            case 0:
                si = CreatItem(InteractItemType.Shield, startPos - new Vector3(0, 0.8f, 0));
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                si = CreatItem(InteractItemType.EnergyFind, startPos - new Vector3(0, 0.8f, 0));
                break;
            case 4:
                break;
            default:
                break;
        }
        return si;
    }
}
