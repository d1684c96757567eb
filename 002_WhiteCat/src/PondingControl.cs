using UnityEngine;

public class PondingControl : MonoBehaviour {

	private PlayerBehaviour pb;

	void Start(){
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
	}

	public void OnStepWater(){
		pb.JumpingFlag = -1;
		pb.SlideFlag = 0;
		pb.PerformTransition(GameCommon.PlayerState.StepWater);
		pb.enabled = false;
		EffectAssetManager.CreateEffect("organ_17_jishui_jianshui",pb.gameObject.transform.position,(go) =>
                                        {
			EffectAssetManager.DestroyEffect(go,0.1f);
		});
	}

	public void OutStepWater(){
		pb.enabled = true;
		pb.JumpingFlag = 0;
		pb.SlideFlag = 1;
		pb.AddTransition(GameCommon.PlayerState.StepWater, GameCommon.PlayerState.Run);
		pb.PerformTransition(GameCommon.PlayerState.Run);
		pb.RemoveTransition(GameCommon.PlayerState.Run, GameCommon.PlayerState.StepWater);
	}
}
