/*
 * Runs a timed transformation as a single coroutine. The player enters the special state and plays
 * the transform animation; an effect appears at 0.6 s and the model switches at 0.8 s. At about
 * 2.72 s the player returns to idle with invincibility on. After 15 more seconds a vanish effect
 * plays, the normal model returns, invincibility is cleared and the component removes itself.
 */
using UnityEngine;
using System.Collections;

public class HenshinControl : MonoBehaviour
{
	IEnumerator Start()
	{
		PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.SetState(PlayerState.eStand);
		pb.AnimStats.TransformAnimation();

		yield return new WaitForSeconds(0.6f);

		EffectAssetManager.CreateEffect("bbt_bs_an01_all", pb.transform.position, (obj) => 
		{
			Destroy(obj, 2.5f);
		});

		yield return new WaitForSeconds(0.2f);
		//1.2.0版本中更正BUG模型缩小
		pb.ChangePlayerModel("role_xx_rabbit_bianshen");


		pb.AnimStats.TransformAnimation(0.4f);


		yield return new WaitForSeconds(1.92f);
		pb.SetState(PlayerState.eStand);
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = true;

		yield return new WaitForSeconds(15.0f);

		EffectAssetManager.CreateEffect("bbt_bs_xiaoshi_all", pb.transform, (obj) => 
		{
			EffectAssetManager.DestroyEffect(obj, 1);
		});

		//1.2.0版本中更正BUG模型缩小
		pb.ChangePlayerModel("role_xx_rabbit");
		pb.SetState(PlayerState.eStand);
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
		Destroy(this);
	}
}
