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
	public static event MeetScenceInteractItemHandler OnMeetScenceInteractItem { add { onMeetScenceInteractItem = value; } remove { onMeetScenceInteractItem -= value; } }
	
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
	
			int layerIndex = 10;
			int layerMask = 1 << layerIndex;

			Collider[] colliders = Physics.OverlapSphere(transform.position , radius , layerMask);
	
			foreach(Collider collider in colliders){
				ScenceInteractItem si = collider.GetComponent<ScenceInteractItem>();
				if(si != null && collider.GetComponent<FlyObjControl>() == null ){
					if(si.InnerData.type == GameCommon.InteractItemType.SCORE_ITEM || 
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COIN_YELLOW ||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COIN_RED||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COINSNAIL||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COINENERGYBED||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COINENERGYHEN||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_ENERGY||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COINMEGA||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_COINPERSONALITY||
						si.InnerData.type == GameCommon.InteractItemType.TYPE_GETALLCOIN)
					{
						if(si.InnerData.type != GameCommon.InteractItemType.TYPE_GETALLCOIN)
						{
							si.ChangeItemType(GameCommon.InteractItemType.TYPE_GETALLCOIN);
						}
						DoFly(si);
					}
				}
			}
		}
		
		Destroy(this);
	}
	
	void DoFly(ScenceInteractItem si){
		si.collider.enabled = false;
        si.gameObject.AddComponent<FlyObjControl>().StartMove(transform,0.25f,()=>{
			onMeetScenceInteractItem(si);
		});
	}
}
