/*
 * Makes endless mode invincible for existTime seconds (6 by default), then removes the effect
 * and clears the invincibility. If the player also has a ShieldControl or is in a transformation
 * (TransformFlyControl, HenshinControl), invincibility is left on.
 */
using UnityEngine;

public class InvincibleControl : MonoBehaviour
{
	public float existTime = 6;
	float time;

	GameObject effectObj;

	private void Start()
	{
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = true;

	}

	void Update()
	{
		time += Time.deltaTime;
		if (time > existTime)
		{
			if (effectObj)
			{
				Destroy(effectObj);
			}
			if (GameFlow.Instance.LocalPlayerObj.GetComponent<ShieldControl>() == null &&
				GameFlow.Instance.LocalPlayerObj.GetComponent<TransformFlyControl>() == null &&
				GameFlow.Instance.LocalPlayerObj.GetComponent<HenshinControl>() == null)
			{
				(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
			}
			Destroy(this);
		}
	}
}
