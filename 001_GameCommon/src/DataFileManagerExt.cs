/*
 * Describes interactive scene objects and how they are read from JSON. An InteractItem holds a
 * type, model ID, transform vectors, three text slots and a list of parameter objects, while
 * InteractConfig pairs an item type with resource names. The parameters are IIParam_Camera,
 * IIParam_Collider and IIParam_Move, all derived from InteractItemParam, whose paramType string
 * names the concrete class. InteractItem reads its parameters in two passes: first as a plain
 * InteractItemParam to learn paramType, then as the matching subclass. Vectors come from
 * InteractVector, InteractVector2 and InteractVector3, each layer reading one more axis.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameCommon
{
    #region IIParam_Camera
    /// <summary>
    /// Camera action attached to an item: a mode, timing values, a target position and rotation, a
    /// zoom distance and an easing method.
    /// </summary>
    [Serializable]
    public class IIParam_Camera : InteractItemParam
    {
        public enum CameraMode { ZoomIn, ZoomOut, ChangePostion, ChangeAngle, PathMove }
        public enum TweenMethod
        {
            Linear,
            Square,
            Random,
            EaseIn,
            EaseOut,
            EaseInEaseOut,
            EaseInStrong,
            EaseOutStrong,
            EaseInEaseOutStrong,
            BackInEaseOut,
            EaseInBackOut,
            BackInBackOut,
            Triangle,
            Parabolic,
            Bell,
            Sine
        }

        public CameraMode cameraMode = CameraMode.ZoomIn;                                          //摄影机模式
        public float delay = 0f;                                                                   //摄影机延时
        public float duration = 0f;                                                                //摄影机持续时长
        public float fadeTime = 0f;                                                                //黑幕渐变时长
        public float revertTime = 0f;                                                              //恢复到初始状态所用时间
        public InteractVector3<float> targetPos = new InteractVector3<float>();                    //目标坐标
        public InteractVector3<float> targetRot = new InteractVector3<float>();                    //目标朝向
        public float zoomDis = 0f;                                                                 //target到相机在水平面上的距离，距离视角角度无影响
        public TweenMethod method = TweenMethod.Linear;                                            //摄影机的运作方式


        /// <summary>
        /// Used when the parameter sits inside an item's already-decoded table;
        /// base.DeserializeTable runs first so paramType is taken from the data.
        /// </summary>
        public override InteractItemParam DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            // Every field is optional; a missing key keeps the initializer value, and an
            // empty value falls back to that same default.
            if (data.ContainsKey("cameraMode")) cameraMode = Utility.StringToEnum<CameraMode>(data["cameraMode"].ToString(), CameraMode.ZoomIn);
            if (data.ContainsKey("delay")) delay = Utility.StringToSingle(data["delay"].ToString(), 0f);
            if (data.ContainsKey("duration")) duration = Utility.StringToSingle(data["duration"].ToString(), 0f);
            if (data.ContainsKey("fadeTime")) fadeTime = Utility.StringToSingle(data["fadeTime"].ToString(), 0f);
            if (data.ContainsKey("revertTime")) revertTime = Utility.StringToSingle(data["revertTime"].ToString(), 0f);
            // A present targetPos must be a table holding x, y and z, because InteractVector3
            // reads all three without checks; a non-table value gives null and the read throws.
            if (data.ContainsKey("targetPos")) targetPos = new InteractVector3<float>().DeserializeTable(data["targetPos"] as Hashtable) as InteractVector3<float>;
            if (data.ContainsKey("targetRot")) targetRot = new InteractVector3<float>().DeserializeTable(data["targetRot"] as Hashtable) as InteractVector3<float>;
            if (data.ContainsKey("zoomDis")) zoomDis = Utility.StringToSingle(data["zoomDis"].ToString(), 0f);
            if (data.ContainsKey("method")) method = Utility.StringToEnum<TweenMethod>(data["method"].ToString(), TweenMethod.Linear);
            return this;
        }

        /// <summary>
        /// This is the standalone JSON path; unlike DeserializeTable it does not read paramType,
        /// which keeps the class name set by the constructor.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("cameraMode")) cameraMode = Utility.StringToEnum<CameraMode>(jsonData["cameraMode"].ToString(), CameraMode.ZoomIn);
            if (jsonData.ContainsKey("delay")) delay = Utility.StringToSingle(jsonData["delay"].ToString(), 0f);
            if (jsonData.ContainsKey("duration")) duration = Utility.StringToSingle(jsonData["duration"].ToString(), 0f);
            if (jsonData.ContainsKey("fadeTime")) fadeTime = Utility.StringToSingle(jsonData["fadeTime"].ToString(), 0f);
            if (jsonData.ContainsKey("revertTime")) revertTime = Utility.StringToSingle(jsonData["revertTime"].ToString(), 0f);
            if (jsonData.ContainsKey("targetPos")) targetPos = new InteractVector3<float>().DeserializeTable(jsonData["targetPos"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("targetRot")) targetRot = new InteractVector3<float>().DeserializeTable(jsonData["targetRot"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("zoomDis")) zoomDis = Utility.StringToSingle(jsonData["zoomDis"].ToString(), 0f);
            if (jsonData.ContainsKey("method")) method = Utility.StringToEnum<TweenMethod>(jsonData["method"].ToString(), TweenMethod.Linear);
            return this;
        }
    }
    #endregion
    #region IIParam_Collider    
    /// <summary>
    /// Collider settings for an item; all five values are read regardless of colliderType, so one
    /// table may carry size and radius together.
    /// </summary>
    [Serializable]
    public class IIParam_Collider : InteractItemParam
    {
        public enum ColliderType { Default, Box, Sphere, Mesh }

        public ColliderType colliderType = ColliderType.Default;               //碰撞器类型
        public bool customSize = false;                                        //是否手动自定义碰撞体的大小
        public InteractVector3<float> center = new InteractVector3<float>();   //碰撞器中心点
        public InteractVector3<float> size = new InteractVector3<float>();     //碰撞器size
        public float radius = 0f;                                              //碰撞器半径

        public override InteractItemParam DeserializeTable(Hashtable data)
        {
            // paramType is read through the base class before the collider fields.
            base.DeserializeTable(data);
            if (data.ContainsKey("colliderType")) colliderType = Utility.StringToEnum<ColliderType>(data["colliderType"].ToString(), ColliderType.Default);
            // customSize goes through StringToBoolean with false as the fallback.
            if (data.ContainsKey("customSize")) customSize = Utility.StringToBoolean(data["customSize"].ToString(), false);
            if (data.ContainsKey("center")) center = new InteractVector3<float>().DeserializeTable(data["center"] as Hashtable) as InteractVector3<float>;
            if (data.ContainsKey("size")) size = new InteractVector3<float>().DeserializeTable(data["size"] as Hashtable) as InteractVector3<float>;
            if (data.ContainsKey("radius")) radius = Utility.StringToSingle(data["radius"].ToString(), 0f);
            return this;
        }

        /// <summary>
        /// Reads the same fields as DeserializeTable, but from JSON text and without reading
        /// paramType.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("colliderType")) colliderType = Utility.StringToEnum<ColliderType>(jsonData["colliderType"].ToString(), ColliderType.Default);
            if (jsonData.ContainsKey("customSize")) customSize = Utility.StringToBoolean(jsonData["customSize"].ToString(), false);
            if (jsonData.ContainsKey("center")) center = new InteractVector3<float>().DeserializeTable(jsonData["center"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("size")) size = new InteractVector3<float>().DeserializeTable(jsonData["size"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("radius")) radius = Utility.StringToSingle(jsonData["radius"].ToString(), 0f);

            return this;
        }
    }
    #endregion
    #region IIParam_Move
    /// <summary>
    /// Movement settings for an item: a mode, a time value, a list of path points and a whiteCatKey
    /// string.
    /// </summary>
    [Serializable]
    public class IIParam_Move : InteractItemParam
    {
        public enum MoveModel { Once, Loop, Pingpong, WhiteCat }

        public MoveModel moveMode = MoveModel.Once; //移动方式
        public float costTime = 0f;                 //经过topPoint 需要时间        
        /// <summary>
        /// Both readers append to this list rather than replacing it, so reading twice into one
        /// instance doubles the path.
        /// </summary>
        public List<InteractVector3<float>> points = new List<InteractVector3<float>>();//路径点
        public string whiteCatKey = string.Empty;     //白猫的名字

        public override InteractItemParam DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            if (data.ContainsKey("moveMode")) moveMode = Utility.StringToEnum<MoveModel>(data["moveMode"].ToString(), MoveModel.Once);
            if (data.ContainsKey("costTime")) costTime = Utility.StringToSingle(data["costTime"].ToString(), 0f);
            if (data.ContainsKey("whiteCatKey")) whiteCatKey = Utility.StringToString(data["whiteCatKey"].ToString(), "");
            // A present "points" value must be a JSON array of x/y/z tables; anything else makes
            // dataList null and the foreach throws.
            if (data.ContainsKey("points"))
            {
                ArrayList dataList = data["points"] as ArrayList;
                foreach (var d in dataList)
                {
                    var p = new InteractVector3<float>().DeserializeTable(d as Hashtable) as InteractVector3<float>;
                    points.Add(p);
                }
            }
            return this;
        }

        /// <summary>
        /// Reads the same fields from JSON text; paramType is not read here.
        /// </summary>
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("moveMode")) moveMode = Utility.StringToEnum<MoveModel>(jsonData["moveMode"].ToString(), MoveModel.Once);
            if (jsonData.ContainsKey("costTime")) costTime = Utility.StringToSingle(jsonData["costTime"].ToString(), 0f);
            if (jsonData.ContainsKey("whiteCatKey")) whiteCatKey = Utility.StringToString(jsonData["whiteCatKey"].ToString(), "");
            //多个点
            if (jsonData.ContainsKey("points"))
            {
                ArrayList dataList = jsonData["points"] as ArrayList;
                foreach (var data in dataList)
                {
                    var p = new InteractVector3<float>().DeserializeTable(data as Hashtable) as InteractVector3<float>;
                    points.Add(p);
                }
            }
            return this;
        }
    }
    #endregion
    #region InteractConfig
    /// <summary>
    /// Pairs an item type with a name and a list of resource strings.
    /// </summary>
    [Serializable]
    public class InteractConfig : IDataCell
    {
        public InteractItemType type = InteractItemType.None;
        public string name = string.Empty;
        public List<string> resList = new List<string>();

        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("type")) type = Utility.StringToEnum<InteractItemType>(jsonData["type"].ToString(), InteractItemType.None);
            if (jsonData.ContainsKey("name")) name = Utility.StringToString(jsonData["name"].ToString(), "");
            // Each array element is stored as its ToString text, so non-string elements become
            // text as well.
            if (jsonData.ContainsKey("resList"))
            {
                ArrayList dataList = jsonData["resList"] as ArrayList;
                foreach(var d in dataList)
                {
                    resList.Add(Utility.StringToString(d.ToString(), ""));
                }
            }

            return this;
        }
    }
    #endregion
    #region InteractItem
    /// <summary>
    /// One placed interactive object: its type, model ID, display name, position, rotation, scale,
    /// input mode, three free text slots and its parameter objects.
    /// </summary>
    [Serializable]
    public class InteractItem : IDataCell, ICloneable
    {
        public enum InteractModel { Touch, Tap, TouchAndTap }

        public InteractItemType type = InteractItemType.None;
        public int modelId = 0;
        public string displayName = string.Empty;
        public InteractVector3<float> position = new InteractVector3<float>();
        public InteractVector3<float> rotation = new InteractVector3<float>();
        public InteractVector3<float> scale = new InteractVector3<float>();
        public InteractModel mode = InteractModel.Touch;
        public string simpleData = string.Empty;
        public string simpleData2 = string.Empty;
        public string simpleData3 = string.Empty;

        public List<InteractItemParam> parameters = new List<InteractItemParam>();
        /// <summary>
        /// The clone copies type, modelId, displayName, mode and simpleData, but it shares the
        /// position, rotation and scale objects with the source; it starts with empty simpleData2
        /// and simpleData3 and an empty parameter list.
        /// </summary>
        public object Clone()
        {
            return new InteractItem { type = this.type, modelId = this.modelId, displayName = this.displayName, position = this.position, rotation = this.rotation, scale = this.scale, mode = this.mode, simpleData = this.simpleData };
        }

        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("type")) type = Utility.StringToEnum<InteractItemType>(jsonData["type"].ToString(), InteractItemType.None);
            if (jsonData.ContainsKey("modelId")) modelId = Utility.StringToInt32(jsonData["modelId"].ToString(), 0);
            if (jsonData.ContainsKey("displayName")) displayName = Utility.StringToString(jsonData["displayName"].ToString(), "");
            if (jsonData.ContainsKey("position")) position = new InteractVector3<float>().DeserializeTable(jsonData["position"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("rotation")) rotation = new InteractVector3<float>().DeserializeTable(jsonData["rotation"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("scale")) scale = new InteractVector3<float>().DeserializeTable(jsonData["scale"] as Hashtable) as InteractVector3<float>;
            if (jsonData.ContainsKey("mode")) mode = Utility.StringToEnum<InteractModel>(jsonData["mode"].ToString(), InteractModel.Touch);
            if (jsonData.ContainsKey("simpleData")) simpleData = Utility.StringToString(jsonData["simpleData"].ToString(), "");
            if (jsonData.ContainsKey("simpleData2")) simpleData2 = Utility.StringToString(jsonData["simpleData2"].ToString(), "");
            if (jsonData.ContainsKey("simpleData3")) simpleData3 = Utility.StringToString(jsonData["simpleData3"].ToString(), "");
            // This replaces the parameter list entirely, and entries with an unrecognised
            // paramType are dropped.
            if (jsonData.ContainsKey("parameters")) parameters = this.DeserializeParams(jsonData["parameters"] as ArrayList);

            return this;
        }

        /// <summary>
        /// Returns the first parameter that is a T, subclasses included, or null; asking for
        /// InteractItemParam returns the first parameter of any kind.
        /// </summary>
        public T GetParam<T>() where T : InteractItemParam
        {
            foreach (var parameter in parameters)
            {
                if (parameter is T) return parameter as T;
            }
            return null;
        }

        /// <summary>
        /// Keeps at most one parameter per type: it returns false and adds nothing if GetParam
        /// already finds one, and otherwise appends a default T.
        /// </summary>
        public bool AddParam<T>() where T : InteractItemParam, new()
        {
            if (GetParam<T>() != null)
            {
                return false;
            }
            else
            {
                parameters.Add(new T());
                return true;
            }
        }
        /// <summary>
        /// A throwaway InteractItemParam reads only paramType, and that string picks which subclass
        /// re-reads the same table. A null list gives an empty result.
        /// </summary>
        private List<InteractItemParam> DeserializeParams(ArrayList list)
        {
            List<InteractItemParam> result = new List<InteractItemParam>();

            if (list != null)
            {
                // Each element is cast to Hashtable, so a non-object element throws
                // InvalidCastException.
                foreach (Hashtable data in list)
                {
                    // Without a paramType key, inProp keeps its constructor value
                    // "InteractItemParam", which matches no branch, so the entry is skipped.
                    var inProp = new InteractItemParam().DeserializeTable(data);

                    // Matching uses the class's short name, such as "IIParam_Collider", which is
                    // the same value the constructor writes into paramType.
                    if (inProp.paramType == typeof(IIParam_Collider).Name)
                    {
                        result.Add(new IIParam_Collider().DeserializeTable(data));
                    }
                    else if (inProp.paramType == typeof(IIParam_Move).Name)
                    {
                        result.Add(new IIParam_Move().DeserializeTable(data));
                    }
                    else if (inProp.paramType == typeof(IIParam_Camera).Name)
                    {
                        result.Add(new IIParam_Camera().DeserializeTable(data));
                    }
                }
            }
            return result;
        }
    }
    #endregion
    #region InteractItemParam
    /// <summary>
    /// Base for item parameters; paramType carries the concrete class name so a mixed list can be
    /// read back into the right types.
    /// </summary>
    [Serializable]
    public class InteractItemParam : IDataCell
    {
        public string paramType;
        public InteractItemParam()
        {
            // GetType() returns the runtime type, so new IIParam_Move() starts with paramType
            // "IIParam_Move".
            paramType = this.GetType().Name;
        }
        protected override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            if (jsonData.ContainsKey("paramType")) paramType = Utility.StringToString(jsonData["paramType"].ToString(), "");

            return this;
        }

        /// <summary>
        /// Subclasses call this first through base.DeserializeTable before reading their own keys.
        /// </summary>
        public virtual InteractItemParam DeserializeTable(Hashtable data)
        {
            if (data.ContainsKey("paramType")) paramType = Utility.StringToString(data["paramType"].ToString(), "");

            return this;
        }
    }
    #endregion
    #region InteractVector
    /// <summary>
    /// One-axis generic vector; InteractVector2 and InteractVector3 add y and z, and each overrides
    /// DeserializeTable to call the base and then read one more key.
    /// </summary>
    [Serializable]
    public class InteractVector<T> : IDataCell
    {
        public T x = default(T);

        public InteractVector()
        {

        }
        public InteractVector(T x1)
        {
            this.x = x1;
        }

        /// <summary>
        /// Sealed so that every vector reads JSON text through DeserializeTable, which is the
        /// single override point.
        /// </summary>
        protected sealed override IDataCell Deserialize(string json)
        {
            Hashtable jsonData = MiniJSON.JsonDecode(json) as Hashtable;
            return this.DeserializeTable(jsonData);
        }

        public virtual InteractVector<T> DeserializeTable(Hashtable data)
        {
            // The key is required: a missing x gives a null entry and ToString throws, while an
            // empty value falls back to default(T), which is 0 for float.
            x = Utility.StringToGeneral<T>(data["x"].ToString(), default(T));
            return this;
        }
    }
    [Serializable]
    public class InteractVector2<T> : InteractVector<T>
    {
        public T y = default(T);
        public InteractVector2()
        {

        }
        public InteractVector2(T x1, T y1) : base(x1)
        {
            this.y = y1;
        }

        public override InteractVector<T> DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            // y is required in addition to x.
            y = Utility.StringToGeneral<T>(data["y"].ToString(), default(T));
            return this;
        }
    }
    [Serializable]
    public class InteractVector3<T> : InteractVector2<T>
    {
        public T z = default(T);

        public InteractVector3()
        {

        }

        public InteractVector3(T x1, T y1, T z1) : base(x1, y1)
        {
            this.z = z1;
        }

        /// <summary>
        /// For a table {x:1, y:2, z:3}, the chain reads x, then y, then z, giving (1, 2, 3); all
        /// three keys must be present.
        /// </summary>
        public override InteractVector<T> DeserializeTable(Hashtable data)
        {
            base.DeserializeTable(data);
            z = Utility.StringToGeneral<T>(data["z"].ToString(), default(T));
            return this;
        }
    }
    #endregion
}
