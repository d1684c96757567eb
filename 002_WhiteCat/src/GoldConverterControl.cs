/*
 * Converts nearby special coins into plain coins for a few seconds. Start adds the role bonus to
 * the duration, attaches an effect to the player and schedules OnUpdate every 0.05 s. OnUpdate
 * scans a 1.5-unit sphere on the interact and collect item layers and changes SilverCoin and CoinsGroup
 * items to Coin, skipping items that already have a FlyObjControl. Once time passes existTime, the
 * effect and the component are removed.
 */
using UnityEngine;

/// <summary>
/// 撒钱Buff
/// </summary>
public class GoldConverterControl : MonoBehaviour
{
	float existTime = 3;
	float radius = 1.5f;

	float time;
	GameObject effectObj;

	private void Start()
	{
		if (GameFlow.Instance.LocalPlayerObj)
		{
			//结合量化表添加BUFF持续时间
			existTime += RoleAssetmanager.Instance.GetTouchCoinPro();
		}

		EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (obj) =>
		{
			effectObj = obj;
		});

		//20130424变更为自动刷新
		InvokeRepeating("OnUpdate", 0.0f, 0.05f);
	}

	void OnUpdate()
	{
		int mask = 1 << (int)GameCommon.EItemLayer.INTERACT_ITEM | 1 << (int)GameCommon.EItemLayer.COLLECT_ITEM;
		Collider[] cols = Physics.OverlapSphere(transform.position, radius, mask);
		foreach (Collider col in cols)
		{
			ScenceInteractItem si = col.GetComponent<ScenceInteractItem>();
			if (si != null && col.GetComponent<FlyObjControl>() == null)
			{
				if (si.InnerData.type == GameCommon.InteractItemType.SilverCoin || si.InnerData.type == GameCommon.InteractItemType.CoinsGroup)
				{
					if (si.InnerData.type != GameCommon.InteractItemType.Coin)
					{
						si.ChangeItemType(GameCommon.InteractItemType.Coin);
					}
				}
			}
		}

		time += 0.05f;
		if (time > existTime)
		{
			if (effectObj)
			{
				Destroy(effectObj);
			}
			Destroy(this);
		}
	}
}
