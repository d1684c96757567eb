/*
 * Switches the local player into and out of the step-water state. OnStepWater disables its
 * PlayerBehaviour and plays a splash, and OutStepWater re-enables it and moves it to eRun.
 */
using UnityEngine;

public class PondingControl : MonoBehaviour {

	private PlayerBehaviour pb;

	void Start(){
		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
	}

	public void OnStepWater(){
		pb.JumpingFlag = -1;
		pb.SlideFlag = 0;
		pb.PerformTransition((long)PlayerState.eStepWater);
		// pb is cached in Start, so neither handler may run before Start.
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
		pb.AddTransition((long)PlayerState.eStepWater, (long)PlayerState.eRun);
		pb.PerformTransition((long)PlayerState.eRun);
		pb.RemoveTransition((long)PlayerState.eRun, (long)PlayerState.eStepWater);
	}
}
