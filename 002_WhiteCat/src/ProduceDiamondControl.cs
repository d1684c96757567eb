/*
 * Shows effect_dianjin on the local player and removes it once created. After two seconds of frame
 * time it destroys Diamond, if set, and this component.
 */
using UnityEngine;
using GameCommon;

public class ProduceDiamondControl : MonoBehaviour {
	
	private GameObject effectObj;
	
	private ScenceInteractItem Diamond;
	
	private float time = 0f;
	private float existTime = 2f;
	
	void Start(){
		if(GameFlow.Instance.LocalPlayerObj){
			EffectAssetManager.CreateEffect("effect_dianjin",GameFlow.Instance.LocalPlayerObj.transform,(go)=>{
				effectObj = go;
			});
		}
	}
	
	void Update(){
		if(effectObj){
			Destroy(effectObj);
		}
		time += Time.deltaTime;
		if(time > existTime){
			if(Diamond){
				Destroy(Diamond.gameObject);
			}
			Destroy(this);
		}
	}
}
