/*
 * Waits until the local player comes within 0.4 of a point 0.3 below this item, then raises the
 * static event once with the item. It needs a ScenceInteractItem on the same object and destroys
 * that object's BoxCollider after one frame.
 */
using UnityEngine;
using System.Collections;

public class CoinControl : MonoBehaviour
{
	public delegate void MeetScenceInteractItemHandler (ScenceInteractItem scenceInteractItem);
	private static MeetScenceInteractItemHandler onMeetScenceInteractItem;
	/// <summary>
	/// The event is static, so every subscriber hears from every coin instance.
	/// </summary>
	public static event MeetScenceInteractItemHandler OnMeetScenceInteractItem { add { onMeetScenceInteractItem += value; } remove { onMeetScenceInteractItem -= value; } }
	Transform mTrans;
	public Transform cachedTransform{
		get{
			if(mTrans==null){
				mTrans = GameFlow.Instance.LocalPlayerObj.transform;
			}
			return mTrans;
		}
	}
	
    private ScenceInteractItem _item;
	
	IEnumerator Start () {
		_item = GetComponent<ScenceInteractItem>();
		if (_item == null)
		{
			Destroy(this);
			yield break;
		}
		
		yield return null;
		Destroy(_item.GetComponent<BoxCollider>());
		
		//计算终点坐标
		Vector3 itemPos = _item.transform.position + new Vector3(0f, -0.3f, 0f);
		
		while(true){
			yield return null;
			if(Vector3.Distance(itemPos, cachedTransform.position) < 0.4f){
				onMeetScenceInteractItem(_item);
				break;
			}
		}
	}
}
