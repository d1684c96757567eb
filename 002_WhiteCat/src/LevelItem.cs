/*
 * Keeps a placed scene object's editor settings and its InteractItem record in step in both
 * directions. WriteParams copies the local transform and the enabled collider, move and camera
 * settings into _data as a fresh parameter list; it runs on Awake and on every InnerData read.
 * Assigning InnerData replaces _data, and ReadParams pushes it back onto the transform, the
 * fields, the collider and the display model. The display model comes from the type's config in
 * LevelMaker.InstanceObj, is loaded through its download helper and is kept as the child. When the
 * object is selected, the editor view draws its path, box collider and guide lines from the same
 * data.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

[SelectionBase]
public class LevelItem : MonoBehaviour
{
    /// <summary>
    /// Gate for OnItemDraw; while false, no guide lines are drawn for this item.
    /// </summary>
    public bool enableDrawLine = false;

    /*绘制背景图时使用*/
    public static float playerSpeed = 3.5f;
    #region ---------------InteractData variants. it'll be sent to server------------------

    /// <summary>
    /// The record handed out through InnerData. WriteParams overwrites its transform and parameter
    /// list each time, so direct edits to those parts are lost on the next write.
    /// </summary>
    [SerializeField]
    private InteractItem _data = new InteractItem();

    [SerializeField]
    private bool enableCollider = true;

    /// <summary>
    /// With Default, WriteParams always writes customSize as false, whatever that field holds.
    /// </summary>
    [SerializeField]
    private IIParam_Collider.ColliderType colliderType;
    [SerializeField]
    private bool customSize = false;

    [SerializeField]
    private bool enableMove = false;
    [SerializeField]
    private IIParam_Move.MoveModel moveMode;

    [SerializeField]
    private bool enableCamera = false;
    [SerializeField]
    private IIParam_Camera.CameraMode cameraMode;
    [SerializeField]
    private IIParam_Camera.TweenMethod cameraMethod;
    [SerializeField]
    private float delay;
    [SerializeField]
    private float duration;
    [SerializeField]
    private float fadeTime;
    [SerializeField]
    private float revertTime;
    [SerializeField]
    private float zoomDis;

    /// <summary>
    /// Sphere radius written into the collider parameter.
    /// </summary>
    [SerializeField]
    private float radius = 1;
    [SerializeField]
    private Vector3 center = Vector3.zero;

    [SerializeField]
    private Vector3 size = Vector3.one;

    /// <summary>
    /// While empty, each WriteParams in WhiteCat mode uses a freshly generated GUID string as the
    /// key and does not store it back here.
    /// </summary>
    [SerializeField]
    private string whiteCatKey = string.Empty;

    // target path move
    [SerializeField]
    private float costTime = 1;

    /// <summary>
    /// Path points in this object's local space; LocalPoints and SetLocalPoint convert them to and
    /// from world space.
    /// </summary>
    [SerializeField]
    public List<Vector3> points = new List<Vector3>();

    /// <summary>
    /// Cyan colour passed to iTween.DrawPath for the path gizmo.
    /// </summary>
    private Color pathColor = new Color32(0, 255, 255, 255);

    // target pos move
    [SerializeField]
    private Vector3 targetPos = Vector3.zero;

    // target rot move
    [SerializeField]
    private Vector3 targetRot = Vector3.zero;
    #endregion

    /// <summary>
    /// Fills _data from the serialized fields on load, so the record matches the object before
    /// anything reads _data directly.
    /// </summary>
    private void Awake()
    {
        WriteParams();
    }

    /// <summary>
    /// server data => unity data
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    public static Vector3 ToUnityVector3(InteractVector3<float> v3)
    {
        return new Vector3(v3.x, v3.y, v3.z);
    }

    /// <summary>
    /// unity data => server data
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    public static InteractVector3<float> ToInteractVector3(Vector3 v3)
    {
        return new InteractVector3<float>(v3.x, v3.y, v3.z);
    }

    public IIParam_Move.MoveModel MoveMode
    {
        get { return moveMode; }
    }

    /// <summary>
    /// True whenever a move parameter is enabled, whatever its mode.
    /// </summary>
    public bool pathVisible { get { return enableMove; } }
    /// <summary>
    /// get data in editor
    /// </summary>
    public InteractItem InnerData
    {
        // Rebuilds _data before returning it, so callers get a record that matches the current
        // transform and fields; the same instance is returned each time, not a copy.
        get 
        {
            WriteParams();
            return _data; 
        }
        // Order matters: _data must be replaced before ReadParams, which reads from it.
        set
        {
            _data = value;
            ReadParams();
        }
    }

    /// <summary>
    /// Rebuilds the parameter list from scratch. Disabled sections add nothing, so a record holds
    /// at most one collider, one move and one camera parameter, in that order.
    /// </summary>
    private void WriteParams()
    {
        _data.position = ToInteractVector3(transform.localPosition);
        _data.rotation = ToInteractVector3(transform.localRotation.eulerAngles);
        _data.scale = ToInteractVector3(transform.localScale);
        _data.parameters.Clear();
        if (enableCollider)
        {
            IIParam_Collider colliderp = new IIParam_Collider();
            colliderp.colliderType = colliderType;
            colliderp.center = ToInteractVector3(center);
            colliderp.customSize = colliderType == IIParam_Collider.ColliderType.Default ? false : customSize;
            colliderp.size = ToInteractVector3(size);
            colliderp.radius = radius;

            _data.parameters.Add(colliderp);
        }

        if (enableMove)
        {
            IIParam_Move movep = new IIParam_Move();
            movep.moveMode = moveMode;

            if (moveMode == IIParam_Move.MoveModel.WhiteCat)
            {
                movep.whiteCatKey = whiteCatKey == string.Empty ? System.Guid.NewGuid().ToString() : whiteCatKey;

                // Stores the object's WhiteCat path data under the key, so ReadParams can restore
                // it through LoadDataInEditor.
                DataOwner_WhiteCat.InstanceObj.SaveDataInEditor(movep.whiteCatKey, gameObject);
            }
            else
            {
                movep.costTime = costTime;
                // A new list each time, so the record never shares storage with points; the points
                // are copied as they are, in local space.
                movep.points = new List<InteractVector3<float>>();
                this.points.ForEach(p => movep.points.Add(ToInteractVector3(p)));
            }

            _data.parameters.Add(movep);
        }

        if (enableCamera)
        {
            IIParam_Camera camerap = new IIParam_Camera();
            camerap.cameraMode = cameraMode;
            camerap.delay = delay;
            camerap.duration = duration;
            camerap.fadeTime = fadeTime;
            camerap.revertTime = revertTime;
            camerap.method = cameraMethod;
            
            // Only the field the chosen mode uses is written, and the others keep the new
            // parameter's defaults; ZoomIn and ZoomOut both write zoomDis.
            if (cameraMode == IIParam_Camera.CameraMode.ZoomIn)
            {
                camerap.zoomDis = zoomDis;
            }
            else if (cameraMode == IIParam_Camera.CameraMode.ZoomOut)
            {
                camerap.zoomDis = zoomDis;
            }
            else if (cameraMode == IIParam_Camera.CameraMode.ChangePostion)
            {
                camerap.targetPos = ToInteractVector3(targetPos);
            }
            else if (cameraMode == IIParam_Camera.CameraMode.ChangeAngle)
            {
                camerap.targetRot = ToInteractVector3(targetRot);
            }

            _data.parameters.Add(camerap);
        }
    }

    /// <summary>
    /// system data => inspector data
    /// </summary>
    private void ReadParams()
    {
        // Rotation round-trips through Quaternion.Euler, so read-back angles come out in the 0–360
        // range; for example, 370° reads back as 10°.
        transform.localPosition = ToUnityVector3(_data.position);
        transform.localRotation = Quaternion.Euler(ToUnityVector3(_data.rotation));
        transform.localScale = ToUnityVector3(_data.scale);
        //确保修改类型后child会重新加载
        if (resName != string.Empty)
        {
            // resName depends on the newly assigned type and modelId, so a changed type loads the
            // matching model; LoadItem replaces the old child in its callback.
            LoadItem(resName);
        }
        else if (child)
        {
            // No model for this type or id, so any model still attached is dropped.
            DestroyImmediate(child);
        }


        // Without LevelMaker.InstanceObj or a config for the type, the object's name stays as it
        // was.
        InteractConfig config = GetConfig(_data.type);
        if (config != null)
        {
            // An empty displayName is filled with the config name and kept in the record.
            _data.displayName = _data.displayName == string.Empty ? config.name : _data.displayName;
            gameObject.name = _data.displayName;
        }

        // All three flags are cleared first, so a section missing from the record ends up
        // disabled; each matching parameter sets its flag again.
        enableCollider = false;
        enableMove = false;
        enableCamera = false;

        foreach (InteractItemParam p in _data.parameters)
        {
            if (p is IIParam_Collider)
            {
                IIParam_Collider colliderp = p as IIParam_Collider;
                customSize = colliderp.customSize;
                colliderType = colliderp.colliderType;
                center = ToUnityVector3(colliderp.center);

                size = ToUnityVector3(colliderp.size);
                radius = colliderp.radius;

                // Any collider already on the object is removed when customSize is off or the type
                // is Default.
                if (customSize == false || colliderType == IIParam_Collider.ColliderType.Default)
                {
                    Destroy(gameObject.GetComponent<Collider>());
                }
                else if (colliderType == IIParam_Collider.ColliderType.Box)
                {
                    // GetCollder swaps an existing collider of another type for the requested one.
                    BoxCollider bc = GetCollder<BoxCollider>();
                    bc.center = center;
                    bc.size = size;
                }
                else if (colliderType == IIParam_Collider.ColliderType.Sphere)
                {
                    SphereCollider sc = GetCollder<SphereCollider>();
                    sc.center = center;
                    sc.radius = radius;
                }
                else if (colliderType == IIParam_Collider.ColliderType.Mesh)
                {
                    // Mesh colliders get no center or size here.
                    GetCollder<MeshCollider>();
                }

                enableCollider = true;
            }
            else if (p is IIParam_Move)
            {
                IIParam_Move movep = p as IIParam_Move;
                moveMode = movep.moveMode;
                if (movep.moveMode == IIParam_Move.MoveModel.WhiteCat)
                {
                    whiteCatKey = movep.whiteCatKey;

                    // Restores the WhiteCat path components that WriteParams saved under this key.
                    DataOwner_WhiteCat.InstanceObj.LoadDataInEditor(whiteCatKey, gameObject);
                }
                else
                {
                    costTime = movep.costTime;
                    points.Clear();
                    // Replaces the local points with the record's. In WhiteCat mode, costTime and
                    // points are left as they were.
                    movep.points.ForEach(point => points.Add(ToUnityVector3(point)));
                }

                enableMove = true;
            }
            else if (p is IIParam_Camera)
            {
                IIParam_Camera camerap = p as IIParam_Camera;

                cameraMode = camerap.cameraMode;
                delay = camerap.delay;
                duration = camerap.duration;
                fadeTime = camerap.fadeTime;
                revertTime = camerap.revertTime;
                // All camera fields are read whatever the mode, while WriteParams writes only the
                // one the mode uses.
                targetPos = ToUnityVector3(camerap.targetPos);
                targetRot = ToUnityVector3(camerap.targetRot);
                zoomDis = camerap.zoomDis;
                cameraMethod = camerap.method;
                enableCamera = true;
            }
        }


    }

    /// <summary>
    /// Returns a collider of exact type T on this object, adding one when there is none and
    /// replacing one of any other type.
    /// </summary>
    T GetCollder<T>() where T : Collider
    {
        Collider cd = gameObject.GetComponent<Collider>();
        if (collider == null)
        {
            cd = gameObject.AddComponent<T>();
        }
        else if (cd.GetType() != typeof(T))
        {
            Destroy(collider);
            cd = gameObject.AddComponent<T>();
        }

        return (cd as T);
    }

    //======================================================================================

    public void UpdateData()
    {
        // Writes the fields into _data, then assigns the same instance back through InnerData so
        // ReadParams reapplies it; this syncs the transform, collider, name and model with the
        // inspector values.
        WriteParams();
        this.InnerData = _data;
    }

    #region----------------------------for graphics-----

    /// <summary>
    /// Empty when the type has no config, or when modelId is negative or past the list end; for
    /// example, with three names and modelId 3 the result is empty.
    /// </summary>
    public string resName
    {
        get
        {
            if (resList.Count > 0 && _data.modelId > -1 && _data.modelId < resList.Count)
            {
                return resList[_data.modelId];
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Built fresh on each read from the config for _data.type, so editing the returned list does
    /// not change the config.
    /// </summary>
    public List<string> resList
    {
        get
        {
            List<string> list = new List<string>();
            InteractConfig config = GetConfig(_data.type);
            if (config != null)
            {
                list.AddRange(config.resList);
            }
            
            return list;
        }
    }

    /// <summary>
    /// The loaded display model. LoadItem and ReadParams destroy it before replacing or clearing
    /// it, and LevelMaker.AddInteract sets it to the first child of an existing item.
    /// </summary>
    [HideInInspector]
    public GameObject child;
    public void LoadItem(string name)
    {
        if (LevelMaker.InstanceObj == null)
        {
            return;
        }

        // "None" counts as no model.
        if (string.IsNullOrEmpty(name) || name == "None")
        {
            return;
        }

        // The model arrives in a callback, and the old child is destroyed only then. A null prefab
        // still removes the old child, which leaves the item with no model.
        LevelMaker.InstanceObj.downloadHelper.LoadItem(name, delegate(GameObject prefab)
        {
            if (child)
            {
                DestroyImmediate(child);
            }

            if (prefab == null)
            {
                return;
            }

            GameObject childGO = Instantiate(prefab) as GameObject;
            // Placed at the item's origin, keeping the prefab's own scale and rotation relative to
            // the item.
            childGO.transform.parent = transform;
            childGO.transform.localPosition = Vector3.zero;
            childGO.transform.localScale = prefab.transform.localScale;
            childGO.transform.localRotation = prefab.transform.localRotation;
            child = childGO;
        });
    }

    #endregion


    #region ---------------------------State-Runtime------------------------------

    /// <summary>
    /// Returns the first config whose type matches; null when no LevelMaker exists or none matches.
    /// </summary>
    public GameCommon.InteractConfig GetConfig(GameCommon.InteractItemType type)
    {
        if (LevelMaker.InstanceObj)
        {
            return LevelMaker.InstanceObj._Configs.Find(obj => obj.type == type);
        }
        return null;
    }



    #endregion

    #region-------------------------------localPos-----

    /// <summary>
    /// The getter returns world-space copies of points, and the setter converts world positions
    /// back to local space.
    /// </summary>
    public Vector3[] LocalPoints
    {
        get
        {
            
            Vector3[] _points = new Vector3[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                _points[i] = transform.TransformPoint(points[i]);
            }
            return _points;

        }
        set
        {
            // An array of a different length is ignored, so this setter cannot add or remove
            // points.
            if(value.Length == points.Count)
            {
                for (int i = 0; i < value.Length; i++)
                {
                    points[i] = transform.InverseTransformPoint(value[i]);
                }
            }
        }
    }

    public void SetLocalPoint(int idx, Vector3 v3)
    {
        // Indices at or past the end are ignored; a negative index throws from the list indexer.
        if (idx < points.Count)
        {
            points[idx] = transform.InverseTransformPoint(v3);
        }
    }
    #endregion
    #region-----------------------------gizmos-------------
    void OnDrawGizmosSelected()
    {
        // The path gizmo needs at least two points.
        if (pathVisible)
        {
            if (points.Count > 1)
            {
                iTween.DrawPath(LocalPoints, pathColor);
            }

            //not support any more
            if (moveMode != IIParam_Move.MoveModel.WhiteCat)
            {
                // WhiteCat path components are removed every time the selected object's gizmos
                // draw, unless moving is enabled in WhiteCat mode.
                Destroy(gameObject.GetComponent<WhiteCat.BezierPath>());
                Destroy(gameObject.GetComponent<WhiteCat.TweenInterpolator>());   
            }
        }
        else
        {
            Destroy(gameObject.GetComponent<WhiteCat.BezierPath>());
            Destroy(gameObject.GetComponent<WhiteCat.TweenInterpolator>());
        }

        // Only a box collider gets a filled, translucent cube drawn in the object's local space.
        BoxCollider bc = collider as BoxCollider;
        if (bc != null)
        {
            Gizmos.color = new Color(0, 0, 0, 0.3f);
            Gizmos.matrix = transform.localToWorldMatrix;
            Gizmos.DrawCube(bc.center, bc.size);
        }

        // Passes _data as last written; OnItemDraw itself reads InnerData, which rewrites _data
        // first.
        OnItemDraw(_data);
        //绘制AI障碍线
    }

    /// <summary>
    /// Draws type-specific guide lines along the item's local forward axis, with the length taken
    /// from the record's simpleData.
    /// </summary>
    private void OnItemDraw(InteractItem data)
    {

        if (!enableDrawLine)
        {
            return;
        }

        if (data.type == GameCommon.InteractItemType.WaitForPlot)
        {
            //绘制背景图
            if (Helper.ToUnityVector3(data.rotation).x == 0)
            {
                // With zero x rotation, the line is 2 / (2 + playerSpeed) × length long; the
                // default length 5 and playerSpeed 3.5 give 2 / 5.5 × 5 ≈ 1.82 units.
                Gizmos.color = Color.black;

                Gizmos.matrix = transform.localToWorldMatrix;
                // simpleData must parse as a float here; when it is empty, 5 is used.
                float length = !string.IsNullOrEmpty(this.InnerData.simpleData) ? System.Convert.ToSingle(this.InnerData.simpleData) : 5;

                Gizmos.DrawLine(new Vector3(0, 0, 0), new Vector3(0, 0, 2f / (2f + playerSpeed) * length));
            }
            else
            {
                Gizmos.color = Color.black;

                Gizmos.matrix = transform.localToWorldMatrix;
                float length = !string.IsNullOrEmpty(this.InnerData.simpleData) ? System.Convert.ToSingle(this.InnerData.simpleData) : 5;

                // Any other x rotation uses length / playerSpeed × 2, for example 5 / 3.5 × 2 ≈
                // 2.86 units.
                Gizmos.DrawLine(new Vector3(0, 0, 0), new Vector3(0, 0, length / playerSpeed * 2f));
            }
        }
        //绘制障碍线
        if (data.type == GameCommon.InteractItemType.MonsterBound || data.type == GameCommon.InteractItemType.Basket)
        {
            // Needs a move parameter with at least two points, because the second point's z sets
            // the distance.
            if (this.InnerData.GetParam<IIParam_Move>() != null)
            {
                if (this.InnerData.GetParam<IIParam_Move>().points.Count <= 1)
                {
                    return;
                }
                Gizmos.color = Color.red;

                Gizmos.matrix = transform.localToWorldMatrix;
                // simpleData is split on dashes and only the part after the first dash is used, so
                // "0-4" gives 4; an empty value gives 1.
                float length = !string.IsNullOrEmpty(this.InnerData.simpleData) ? System.Convert.ToSingle(this.InnerData.simpleData.Split('-')[1]) : 1f;

                float costtimeOfBound = this.InnerData.GetParam<IIParam_Move>().costTime != 0 ? this.InnerData.GetParam<IIParam_Move>().costTime : 0;

                float disOfmove = Mathf.Abs(this.InnerData.GetParam<IIParam_Move>().points[1].z);

                // Speed is the second point's |z| divided by the move's costTime; z = 6 over 2
                // seconds gives 3.
                float runspeed = disOfmove / costtimeOfBound;
                // The line points backward along local z with length × runspeed / (runspeed +
                // 3.5); length 4 and runspeed 3 give 4 × 3 / 6.5 ≈ 1.85 units.
                Gizmos.DrawLine(new Vector3(0, 0, 0), new Vector3(0, 0, -(length / (runspeed + 3.5f) * runspeed)));
            }   
        }
    }

    #endregion
}
