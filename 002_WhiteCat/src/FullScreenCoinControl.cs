/*
 * On start, pulls every coin and energy item within radius 5 toward this object. Each item is
 * turned into a Coin if needed and handed to FlyObjControl, and the static event fires when it
 * arrives. All of this happens only when a local player exists. Either way, the component removes
 * itself after this single pass.
 */
using UnityEngine;

///<summary>
/// 磁铁控制脚本
///</summary>
public class FullScreenCoinControl : MonoBehaviour 
{
	//磁铁作用半径
	float radius = 5f;
	
	public delegate void MeetScenceInteractItemHandler (ScenceInteractItem scenceInteractItem);
	
	private static MeetScenceInteractItemHandler onMeetScenceInteractItem;
	public static event MeetScenceInteractItemHandler OnMeetScenceInteractItem { add { onMeetScenceInteractItem += value; } remove { onMeetScenceInteractItem -= value; } }
	
	// Use this for initialization
	void Start () 
	{
		if(GameFlow.Instance.LocalPlayerObj)
		{
            AudioController.Instance.Play(GameCommon.SoundID.FullScreenCoins, false);
			EffectAssetManager.CreateEffect("effect_dianjin", GameFlow.Instance.LocalPlayerObj.transform,(o)=>
			{
				EffectAssetManager.DestroyEffect(o, 2);
			});
	
			int layerMask = 1 << GlobalEnumDefine.LayerIdForScenceInteract;

			Collider[] colliders = Physics.OverlapSphere(transform.position , radius , layerMask);
	
			foreach(Collider collider in colliders){
				ScenceInteractItem si = collider.GetComponent<ScenceInteractItem>();
				// Items that already carry a FlyObjControl are skipped, so nothing is pulled
				// twice.
				if(si != null && collider.GetComponent<FlyObjControl>() == null ){
					if(si.InnerData.type == GameCommon.InteractItemType.SilverCoin || 
						si.InnerData.type == GameCommon.InteractItemType.Coin ||
						si.InnerData.type == GameCommon.InteractItemType.CopperCoin||
						si.InnerData.type == GameCommon.InteractItemType.CoppersGroup||
						si.InnerData.type == GameCommon.InteractItemType.SeniorEnergy||
						si.InnerData.type == GameCommon.InteractItemType.SuperEnergy||
						si.InnerData.type == GameCommon.InteractItemType.Energy||
						si.InnerData.type == GameCommon.InteractItemType.CoinsDoubleGroup||
						si.InnerData.type == GameCommon.InteractItemType.CoinsGroup||
						si.InnerData.type == GameCommon.InteractItemType.Coin)
					{
						if(si.InnerData.type != GameCommon.InteractItemType.Coin)
						{
							si.ChangeItemType(GameCommon.InteractItemType.Coin);
						}
						DoFly(si);
					}
				}
			}
		}
		
		Destroy(this);
	}
	
	void DoFly(ScenceInteractItem si){
		// The collider is disabled so the item drops out of later overlap checks while it flies.
		// The flight targets this object's transform, which remains after this component is
		// destroyed.
		si.collider.enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(transform,0.25f,()=>{
			onMeetScenceInteractItem(si);
		});
	}
}
