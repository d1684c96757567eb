/*
 * Binds a scene item's data to its GameObject. Assigning InnerData places the item, creates the
 * model named by its config and builds a trigger collider from the model or custom sizes. Contacts
 * run CalcSide to record the touched face, then raise the static OnMeetScenceInteractItem event
 * shared by all items. Exits are sent to the other object as a message. ChangeItemType rebuilds
 * the item in place, and FallToEarth finds ground under a point.
 */
using UnityEngine;
using GameCommon;
using System;

public class ScenceInteractItem : MonoBehaviour
{
	public enum TouchSide{
		None,
		Up,
		Down,
		Forward,
		Back,
		Right,
		Left
	}
	public delegate void MeetScenceInteractItemHandler (ScenceInteractItem scenceInteractItem);

	public static event MeetScenceInteractItemHandler OnMeetScenceInteractItem {
		add { onMeetScenceInteractItem += value; }
		remove { onMeetScenceInteractItem -= value; }
	}

	private static MeetScenceInteractItemHandler onMeetScenceInteractItem;

	public SceneRoot sRoot;
	public TouchSide touchSide;
	public Action DoLoad;
	public GameObject modelObj;

	[HideInInspector] [SerializeField] private	GameCommon.InteractItem	_data	= new GameCommon.InteractItem ();

	public int		id;
	public Vector3 	colliderSize = Vector3.one;
	public Vector3	worldPos = Vector3.zero;

	private void CalcSide(Transform other){
		// This is a unit direction, in the item's local frame, toward a point 0.3 above the other
		// object.
		Vector3 contactPos = transform.InverseTransformPoint (other.position + Vector3.up * 0.3f).normalized;
		// Each threshold is the cosine of the angle from an axis to the edge between two faces. A
		// cube gives 0.707, so direction (0, 0.8, 0.6) has an up-dot of 0.8 and counts as Up.
		float topVsForward = Mathf.Cos (Mathf.Atan (colliderSize.z / colliderSize.y));
		// Carriage and Block lower the top threshold by 0.08, so more of their contacts count as
		// Up.
		topVsForward = (InnerData.type == GameCommon.InteractItemType.Carriage || InnerData.type == GameCommon.InteractItemType.Block) && topVsForward > 0.08f
			? topVsForward - 0.08f
				: topVsForward;
		float frontVsUp = Mathf.Cos (Mathf.Atan (colliderSize.y / colliderSize.z));
		float topVsSide = Mathf.Cos (Mathf.Atan (colliderSize.x / colliderSize.y));
		// Tested in order Up, Down, Forward, Back, Right, Left. If no test passes, touchSide keeps
		// its earlier value.
		if (Vector3.Dot (contactPos, Vector3.up) > topVsForward) {
			touchSide = TouchSide.Up;
		}
		else if (Vector3.Dot (contactPos, Vector3.down) > topVsForward) {
			touchSide = TouchSide.Down;
		}
		else if (Vector3.Dot (contactPos, Vector3.forward) > frontVsUp) {
			touchSide = TouchSide.Forward;
		}
		else if (Vector3.Dot (contactPos, Vector3.back) > frontVsUp) {
			touchSide = TouchSide.Back;
		}
		else if (Vector3.Dot (contactPos, Vector3.right) > topVsSide) {
			touchSide = TouchSide.Right;
		}
		else if (Vector3.Dot (contactPos, Vector3.left) > topVsSide) {
			touchSide = TouchSide.Left;
		}	
	}

	public GameCommon.InteractItem	InnerData {
		get {
			return _data;
		}
		set {
			_data = value;
			if (!transform)	
				return;
			
			// Position comes from worldPos rather than the data's position, while rotation and
			// scale come from the data.
			transform.position = worldPos;
			transform.localRotation = Quaternion.Euler (Helper.ToUnityVector3 (_data.rotation));
			transform.localScale = Helper.ToUnityVector3 (_data.scale);
			GameCommon.InteractConfig cfg = ScenceInteractObjectManager.Instance.GetObjectConfig (_data.type);

			// resName is empty when the type has no config or modelId is past the end of resList.
			string resName = cfg != null ? _data.modelId < cfg.resList.Count ? cfg.resList [_data.modelId] : string.Empty : string.Empty;
			if (!string.IsNullOrEmpty (resName) && _data.type != GameCommon.InteractItemType.SecretStone) {	
				modelObj = InteractAssetManager.Instance.CreateItem(resName,worldPos);
				if (modelObj) {
					AssetLoader.AttachObject_Obj (modelObj, gameObject, false);
					SetCollider (modelObj);
				}
			}
			else {
				// SecretStone and model-less items get a collider built from empty bounds. Without
				// a custom size, a box collider becomes 0.5 wide on x and zero on y and z.
				SetCollider (null,true);
			}
		}
	}
	public void ChangeItemType(InteractItemType itemType, int modelId = -1){
		// Old child models go back to the asset manager before the new data creates another.
		for(int i = 0; i < transform.childCount; i ++){
			InteractAssetManager.Instance.RecycleItem(transform.GetChild(i).gameObject);
		}
		Component[] components = gameObject.GetComponents<Component>();
		foreach(var com in components){
			if(com.GetType() != typeof(ScenceInteractItem) && com.GetType() != typeof(Transform)){
				// DestroyImmediate removes the old colliders at once, so the collider added by the
				// setter is the only one.
				DestroyImmediate(com);
			}
		}
		GameCommon.InteractItem item = new GameCommon.InteractItem();
		item.type = itemType;
		item.modelId = modelId == -1 ? InnerData.modelId : modelId;
		item.displayName = "金币";
		item.position = InnerData.position;
		item.rotation = InnerData.rotation;
		item.scale = InnerData.scale;
		// SetCollider returns early without this parameter, so the rebuilt item would otherwise
		// get no collider.
		item.AddParam<GameCommon.IIParam_Collider>();
		InnerData = item;
	}

	public void SetCollider(GameObject go, bool noModel = false) {
		if (!go && !noModel)	return;

		GameCommon.IIParam_Collider	colliderP	= _data.GetParam<GameCommon.IIParam_Collider>();
		if (colliderP == null)	return;

		Bounds bd = go ? Helper.GetBounds (go) : new Bounds();
		// A Default collider type falls back to a box.
		GameCommon.IIParam_Collider.ColliderType colliderType = colliderP.colliderType == GameCommon.IIParam_Collider.ColliderType.Default ?
                                                                GameCommon.IIParam_Collider.ColliderType.Box :
                                                                colliderP.colliderType;
		if (colliderType == GameCommon.IIParam_Collider.ColliderType.Mesh) {
			MeshCollider mCol = gameObject.AddComponent<MeshCollider> ();
			mCol.isTrigger = true;
		}
		else {	
			Vector3 localCenter = bd.center;
			// Bounds are in world space, so the size is divided by lossyScale. World size (2, 4,
			// 2) at scale 2 gives local size (1, 2, 1).
			Vector3 localSize = new Vector3 (bd.size.x / transform.lossyScale.x, 
			                                 bd.size.y / transform.lossyScale.y, 
			                                 bd.size.z / transform.lossyScale.z);
			localCenter = transform.InverseTransformPoint (localCenter);
	
			if (colliderType == GameCommon.IIParam_Collider.ColliderType.Box) {
				BoxCollider	boxCollider = gameObject.AddComponent<BoxCollider> ();
				if (colliderP.customSize) {
					boxCollider.center = Helper.ToUnityVector3 (colliderP.center);
					boxCollider.size = Helper.ToUnityVector3 (colliderP.size);
					colliderSize = boxCollider.size;
				}
				else {
					boxCollider.center = localCenter;
					boxCollider.size = localSize;
					// A near-flat model still gets a 0.5 wide box on x, while colliderSize keeps
					// the measured size that CalcSide uses.
					if(boxCollider.size.x < 0.01){
						boxCollider.size = new Vector3(0.5f, boxCollider.size.y, boxCollider.size.z);
					}
					colliderSize = localSize;
				}
				boxCollider.isTrigger = true;
			}
			else if (colliderType == GameCommon.IIParam_Collider.ColliderType.Sphere) {
				SphereCollider	sphereCollider = gameObject.AddComponent<SphereCollider> ();
				if (colliderP.customSize) {
					sphereCollider.center = Helper.ToUnityVector3 (colliderP.center);
					sphereCollider.radius = colliderP.radius;
				}
				else {	
					sphereCollider.center = localCenter;
					// The radius is half the box diagonal. Local size (1, 2, 2) has magnitude 3,
					// giving radius 1.5.
					sphereCollider.radius = localSize.magnitude / 2; 
				}
				sphereCollider.isTrigger = true;
			}
		}
		// RelayControl's ground probes skip this layer.
		NGUITools.SetLayer (gameObject, (int)GameLayer.Interact_Item);
	}

	public void InteractWith (GameObject go) {
		if (go != null) {
			onMeetScenceInteractItem (this);
		}
	}

	private void OnTriggerEnter (Collider other) {
		// Contacts are handled only when InnerData is null or its mode is Touch or TouchAndTap.
		if(InnerData == null || InnerData.mode == GameCommon.InteractItem.InteractModel.TouchAndTap || InnerData.mode == GameCommon.InteractItem.InteractModel.Touch){
			CalcSide(other.transform);
			onMeetScenceInteractItem (this);
		}
	}

	private void OnTriggerExit (Collider other) {
		if(InnerData == null || InnerData.mode == GameCommon.InteractItem.InteractModel.TouchAndTap || InnerData.mode == GameCommon.InteractItem.InteractModel.Touch){
			// DontRequireReceiver keeps this silent when the other object has no
			// OnFarawayScenceInteractItem method.
			other.SendMessage ("OnFarawayScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnCollisionEnter (Collision other) {
		if(InnerData == null || InnerData.mode == GameCommon.InteractItem.InteractModel.TouchAndTap || InnerData.mode == GameCommon.InteractItem.InteractModel.Touch){
			CalcSide(other.transform);
			onMeetScenceInteractItem (this);
		}
	}

	private void OnCollisionExit (Collision other) {
		
		
	}

	public bool FallToEarth (ref Vector3 pos) {
		RaycastHit hitInfo;
		// Casts down from 3 above pos for up to 50 units, and on success overwrites pos with the
		// ground point.
		if (Physics.Raycast (pos + Vector3.up * 3, -Vector3.up, out hitInfo, 50)) {
			// If the first hit is this item, a second cast from that hit point decides the result.
			// It returns false when that cast finds nothing.
			if (hitInfo.transform == transform) {
				if (Physics.Raycast (hitInfo.point, -Vector3.up, out hitInfo, 50)) {
					pos = hitInfo.point;
					return true;
				}
				return false;
			} else {
				pos = hitInfo.point;
				return true;
			}
		}
		return false;
	}

	private void OnDrawGizmosSelected () {
		if (Application.isEditor) {
			GameCommon.IIParam_Move	moveP	= _data.GetParam<GameCommon.IIParam_Move>();
			// A move path is drawn only when it has at least two points.
			if (moveP != null && moveP.points.Count > 1) {
				iTween.DrawPath (Helper.ToWorldPoints (transform, Helper.ToUnityVector3List (moveP.points)).ToArray (), Color.black);
			}	
		}
	}


}
