/*
 * Runs a timed robot transformation of the local player as one coroutine. It uses the relay role
 * when RelayRoleID is nonzero and the current role otherwise. After 2.8 s it swaps to the role's
 * robot model and adds a role-specific control. Once the role's duration has passed, it restores
 * the normal model and clears endless-mode invincibility. It then grants full-screen coin and
 * magnet controls, removes the role control and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class RabbitControl : MonoBehaviour {
	
	private int RoleID;
	private float existTime;
	
	IEnumerator Start(){
		if(SaveDataManager.RelayRoleID != 0){
			RoleID = SaveDataManager.RelayRoleID;
		}
		else{
			RoleID = SaveDataManager.CurrentRoleID;
		}
		// For RoleID 100 or above, existTime keeps its default 0. The robot form then ends as soon
		// as the transformation animation finishes.
		if(GameFlow.Instance.LocalPlayerObj && RoleID < 100){
			existTime = SaveDataManager.GetRoleIDDuration(RoleID);
		}
		PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.SetState(PlayerState.eStand);
		pb.AnimStats.TransformAnimation(1f);
		// For example, RoleID 2 gives bbt_bs_an02_all.
		string effectName = "bbt_bs_an0" + RoleID + "_all";
		EffectAssetManager.CreateEffect(effectName,pb.transform.position,(go)=>{
			Destroy(go,4f);
		});
		yield return new WaitForSeconds(2.8f);
		string playerModel = RoleAssetmanager.Instance.GetRoleModel(RoleID);
		pb.ChangePlayerModel(playerModel + "_robot");
		if(RoleID == 1){
			pb.gameObject.AddComponent<TransformCarrotControl>();
		}
		else if(RoleID == 2){
			pb.gameObject.AddComponent<TransformSwordControl>();
		}
		else if(RoleID == 3){
			pb.gameObject.AddComponent<TransformPowerControl>();
		}
		pb.AnimStats.TransformAnimation(1f);
		// Waits frame by frame until the "bianshen" animation stops before switching to eRun.
		while(pb.AnimStats.AnimationStillPlaying("bianshen")){
			yield return null;
		}
		pb.SetState(PlayerState.eRun);
		
		yield return new WaitForSeconds(existTime);
		EffectAssetManager.CreateEffect("bbt_bs_xiaoshi_all",pb.transform,(go)=>{
			Destroy(go,1f);
		});
		GameFlow.Instance.LocalPlayerStatus = (int)PlayerModelStatus.Normal;
		pb.ChangePlayerModel(playerModel);
		pb.SetState(PlayerState.eRun);
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
		GameFlow.Instance.LocalPlayerObj.AddComponent<FullScreenCoinControl>();
		GameFlow.Instance.LocalPlayerObj.AddComponent<MagnetControl>();
		if(RoleID == 1){
			Destroy(pb.gameObject.GetComponent<TransformCarrotControl>());
		}
		else if(RoleID == 2){
			Destroy(pb.gameObject.GetComponent<TransformSwordControl>());
		}
		else if(RoleID == 3){
			Destroy(pb.gameObject.GetComponent<TransformPowerControl>());
		}
		Destroy(this);
	}
}
