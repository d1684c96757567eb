/*
 * For about five seconds, every 0.05 seconds, turns each Block item within radius 1.5 that is not
 * flying into type None. After that it destroys the effect it spawned on the player, then itself.
 */
using UnityEngine;

///<summary>
///速度巨人变身控制
///</summary>
public class EnergyUpControl : MonoBehaviour {
	
	float existTime = 5;
	float time;
	
	float radius = 1.5f;
	
	GameObject effectObj;
	
	void Start()
	{
		EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform,(o)=>{
			// effectObj is set only when this callback runs; until then the cleanup has nothing to
			// destroy.
			effectObj = o;
		});

		InvokeRepeating("OnUpdate", 0, 0.05f);
	}

	void OnUpdate()
	{
		int layerIndex = GlobalEnumDefine.LayerIdForScenceInteract;
		int layerMask = 1 << layerIndex;
		
		Collider[] colliders = Physics.OverlapSphere(transform.position , radius , layerMask);

		foreach(Collider collider in colliders){
			ScenceInteractItem si = collider.GetComponent<ScenceInteractItem>();
			if(si != null && collider.GetComponent<FlyObjControl>() == null ){
				if(si.InnerData.type == GameCommon.InteractItemType.Block ){
					si.ChangeItemType(GameCommon.InteractItemType.None);
				}
			}
		}

		time+= 0.05f;
		if(time > existTime){
			if(effectObj){
				Destroy(effectObj);
			}
			
			Destroy(this);
		}
	}
}
