/*
 * Starting one second after Start, every half second this adds EnergyShowControl to Block items
 * within radius 3 whose simpleData is "I" and which lack one. It runs only when a local player
 * exists.
 */
using UnityEngine;

///<summary>
///能量场光圈控制
///</summary>
public class EnergyDetectControl : MonoBehaviour {
	
	float existTime = 3;
	float time;
	
	float radius = 3;
	
	GameObject effectObj;
	
	void Start()
	{
		if(GameFlow.Instance.LocalPlayerObj)
		{
            AudioController.Instance.Play(GameCommon.SoundID.FullScreenCoins, false);
			EffectAssetManager.CreateEffect("effect_dianjin", GameFlow.Instance.LocalPlayerObj.transform,(o)=>
				{
					EffectAssetManager.DestroyEffect(o, 2);
				});
	
			InvokeRepeating("DetectEnergy", 1f, 0.5f);
		}
	}
	
	void DetectEnergy()
	{
		if(GameFlow.Instance.LocalPlayerObj)
		{
			int layerIndex = GlobalEnumDefine.LayerIdForScenceInteract;
			int layerMask = 1 << layerIndex;
			
			Collider[] colliders = Physics.OverlapSphere(transform.position , radius , layerMask);
	
			foreach(Collider collider in colliders){
				ScenceInteractItem si = collider.GetComponent<ScenceInteractItem>();
				if(si != null && collider.GetComponent<EnergyShowControl>() == null ){
					if(si.InnerData.type == GameCommon.InteractItemType.Block 
					&& si.InnerData.simpleData == "I") //"I"类型能量体
					{
						si.gameObject.AddComponent<EnergyShowControl>();
					}
				}
			}
		}

		// Counts calls, not real time. time reaches 3.5 on the seventh call, about four seconds
		// after Start, and the component then removes itself.
		time+= 0.5f;
		if(time > existTime){
			if(effectObj){
				Destroy(effectObj);
			}
			
			Destroy(this);
		}
	}
}
