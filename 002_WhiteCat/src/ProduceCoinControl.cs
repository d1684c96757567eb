/*
 * Spawns a short-lived cluster of five CoinType coins just ahead of the local player, along with
 * the effect_dianjin effect. Start creates them and begins a repeating OnUpdate every 0.05 s.
 * OnUpdate removes the effect once its callback has delivered it. After existTime it destroys the
 * remaining coins and this component.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

public class ProduceCoinControl : MonoBehaviour {

	private GameObject effectObj;

	private List<ScenceInteractItem> CoinList;

	public InteractItemType CoinType;

	private float time = 0f;
	private float existTime = 2f;

	void Start(){
		if(GameFlow.Instance.LocalPlayerObj){
			EffectAssetManager.CreateEffect("effect_dianjin",GameFlow.Instance.LocalPlayerObj.transform,(go)=>{
				effectObj = go;
			});
		}
		Vector3 targetPos = GameFlow.Instance.LocalPlayerObj.transform.position;
		CoinList = new List<ScenceInteractItem>();
		// The five coins form a plus sign in the y–z plane at the player's x. It is centred 0.7 up
		// and 1.6 ahead, with arms 0.2 long.
		CoinList.Add(ScenceInteractObjectManager.Instance.CreatItem(CoinType,new Vector3(targetPos.x,targetPos.y + 0.7f,targetPos.z + 1.4f),-1));
		CoinList.Add(ScenceInteractObjectManager.Instance.CreatItem(CoinType,new Vector3(targetPos.x,targetPos.y + 0.5f,targetPos.z + 1.6f),-1));
		CoinList.Add(ScenceInteractObjectManager.Instance.CreatItem(CoinType,new Vector3(targetPos.x,targetPos.y + 0.7f,targetPos.z + 1.6f),-1));
		CoinList.Add(ScenceInteractObjectManager.Instance.CreatItem(CoinType,new Vector3(targetPos.x,targetPos.y + 0.9f,targetPos.z + 1.6f),-1));
		CoinList.Add(ScenceInteractObjectManager.Instance.CreatItem(CoinType,new Vector3(targetPos.x,targetPos.y + 0.7f,targetPos.z + 1.8f),-1));
		if(GameFlow.Instance.CurrentState == (long)GameState.EndlessMode){
			existTime = 1.2f;
			// In endless mode all coins shift by the same random offset, so the plus keeps its
			// shape.
			float yPos = Random.Range(0f,0.5f);
			float zPos = Random.Range(0.5f,2.2f);
			foreach(ScenceInteractItem coin in CoinList){
				coin.transform.position += new Vector3(0,yPos,zPos);
			}
		}
		InvokeRepeating("OnUpdate", 0.0f, 0.05f);
	}

	void OnUpdate(){
		if(effectObj){
			Destroy(effectObj);
		}
		// Counts fixed 0.05 s ticks, not real frame time, so the default 2 s life ends after about
		// 40 ticks.
		time += 0.05f;
		if(time > existTime){
			if(CoinList != null){
				for(int i = 0; i < CoinList.Count; i++){
					if(CoinList[i]){
						Destroy(CoinList[i].gameObject);
					}
				}
			}
			Destroy(this);
		}
	}
}
