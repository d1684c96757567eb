/*
 * Stores a level's interaction items as a Unity asset. Each InteractItemWrapper flattens a
 * GameCommon InteractItem into serializable fields and converts its vectors to Unity vectors. It
 * also pulls the collider, move and camera parameters out into their own fields. GetII builds a
 * new InteractItem back from those fields.
 */
using UnityEngine;
using GameCommon;
using System.Collections.Generic;

public class DataOwner_InteractItem : ScriptableObject 
{
    #region InteractItemWrapper
    [System.Serializable]
    public class InteractItemWrapper
    {
        public InteractItemType type;

        public string displayName = string.Empty;
        public int modelId;
        public Vector3 position = Vector3.zero;
        public Vector3 rotation = Vector3.zero;
        public Vector3 scale = Vector3.zero;

        public InteractItem.InteractModel mode;

        public string simpleData = string.Empty;
        public string simpleData2 = string.Empty;
        public string simpleData3 = string.Empty;

        public bool colliderIgnore;
        public IIParam_Collider collider;
        public IIParam_Move move;
        public IIParam_Camera camera;

        public List<Vector3> points = new List<Vector3>();
        public Vector3 center = new Vector3();
        public Vector3 size = new Vector3();
        public Vector3 targetPos = new Vector3();
        public Vector3 targetRot = new Vector3();

        /// <summary>
        /// Plain fields are copied first. A null parameter list simply leaves all three parameter
        /// fields empty.
        /// </summary>
        public InteractItemWrapper(InteractItem ii)
        {
            type = ii.type;
            modelId = ii.modelId;
            displayName = ii.displayName;
            position = Helper.ToUnityVector3(ii.position);
            rotation = Helper.ToUnityVector3(ii.rotation);
            scale = Helper.ToUnityVector3(ii.scale);
            mode = ii.mode;
            simpleData = ii.simpleData;
            simpleData2 = ii.simpleData2;
            simpleData3 = ii.simpleData3;

            if(ii.parameters != null)
            {
                for (int i = 0, count = ii.parameters.Count; i < count; i++)
                {
                    InteractItemParam iip = ii.parameters[i];
                    // A later parameter of the same kind overwrites an earlier one, so only the
                    // last collider, move and camera parameter survive. Parameters of any other
                    // type are not kept.
                    if (iip is IIParam_Collider)
                    {
                        collider = iip as IIParam_Collider;
                        center = Helper.ToUnityVector3(collider.center);
                        size = Helper.ToUnityVector3(collider.size);
                    }
                    else if(iip is IIParam_Move)
                    {
                        move = iip as IIParam_Move;
                        points = Helper.ToUnityVector3List(move.points);
                    }
                    else if(iip is IIParam_Camera)
                    {
                        camera = iip as IIParam_Camera;
                        targetPos = Helper.ToUnityVector3(camera.targetPos);
                        targetRot = Helper.ToUnityVector3(camera.targetRot);
                    }
                }
            }
            // True exactly when no collider parameter was found. Setting it later makes GetII
            // leave an existing collider out.
            colliderIgnore = collider == null;
        }
        /// <summary>
        /// Returns a fresh InteractItem but reuses this wrapper's parameter objects. Each one is
        /// added to the new list and then overwritten with the edited vectors, so the wrapper and
        /// the returned item share those instances. Parameters come out in collider, move, camera
        /// order whatever their input order.
        /// </summary>
        public InteractItem GetII()
        {
            InteractItem item = new InteractItem();
            item.type = type;
            item.modelId = modelId;
            item.displayName = displayName;
            item.position = Helper.ToInteractVector3(position);
            item.rotation = Helper.ToInteractVector3(rotation);
            item.scale = Helper.ToInteractVector3(scale);
            item.mode = mode;
            item.simpleData = simpleData;
            item.simpleData2 = simpleData2;
            item.simpleData3 = simpleData3;

            if(collider != null && colliderIgnore == false)
            {
                item.parameters.Add(collider);
                collider.size = Helper.ToInteractVector3(size);
                collider.center = Helper.ToInteractVector3(center);
            }
            if(move != null)
            {
                item.parameters.Add(move);
                move.points = Helper.ToInteractVector3List(points);
            }
            if(camera != null)
            {
                item.parameters.Add(camera);
                camera.targetPos = Helper.ToInteractVector3(targetPos);
                camera.targetRot = Helper.ToInteractVector3(targetRot);
            }
            return item;
        }
    }
    #endregion

    public string resName = string.Empty;
    public List<InteractItemWrapper> items = new List<InteractItemWrapper>();
}
