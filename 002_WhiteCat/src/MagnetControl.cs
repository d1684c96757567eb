/*
 * Pulls coins and several other item types toward the player. Start adds the role bonus to the
 * duration, attaches an effect and schedules OnUpdate every 0.05 s. Each tick scans a 2.5-unit
 * sphere on the interact and collect layers, disables matching items' colliders and sends them
 * flying to this transform; the registered handler receives each item when it arrives. The buff
 * ends once its timer passes existTime outside boss mode. In globalGame mode the timer is
 * reset every tick, so it never ends there.
 */
using UnityEngine;

public class MagnetControl : MonoBehaviour
{
	private static MeetScenceInteractItemHandler onMeetScenceInteractItem;
	public static event MeetScenceInteractItemHandler OnMeetScenceInteractItem
	{
		add { onMeetScenceInteractItem += value; }
		remove { onMeetScenceInteractItem -= value; }
	}
	float existTime = 3;//磁铁道具存活时间
	float radius = 2.5f;

	public bool globalGame; //非无尽模式
	float time;

	public GameObject effectObj;

	private void Start()
	{
		if (GameFlow.Instance.LocalPlayerObj)
		{
			//结合量化表添加BUFF持续时间
			existTime += RoleAssetmanager.Instance.GetMagneticPro();
		}

		EffectAssetManager.CreateEffect("effect_citie_all", GameFlow.Instance.LocalPlayerObj.transform, (obj) =>
		{
			effectObj = obj;
		});

		//20130424变更为自动刷新
		InvokeRepeating("OnUpdate", 0.0f, 0.05f);
	}

	private void OnUpdate()
	{
		int mask = 1 << (int)GameCommon.EItemLayer.INTERACT_ITEM | 1 << (int)GameCommon.EItemLayer.COLLECT_ITEM;
		Collider[] cols = Physics.OverlapSphere(transform.position, radius, mask);

		// At most the first five colliders are handled per tick, so a dense cluster is pulled in
		// over several ticks.
		for (int i = 0; i < cols.Length && i<5; i++)
		{
			Collider col = cols[i];
			ScenceInteractItem si = col.GetComponent<ScenceInteractItem>();
			if (si != null && col.GetComponent<FlyObjControl>() == null)
			{
				if (si.InnerData.type == GameCommon.InteractItemType.Coin ||
					si.InnerData.type == GameCommon.InteractItemType.SilverCoin ||
					si.InnerData.type == GameCommon.InteractItemType.CoinsGroup ||
					si.InnerData.type == GameCommon.InteractItemType.CopperCoin ||
					//1.4版本中加入
					si.InnerData.type == GameCommon.InteractItemType.TreasureBox ||
					si.InnerData.type == GameCommon.InteractItemType.CoppersGroup ||
					si.InnerData.type == GameCommon.InteractItemType.SilversGroup ||
					si.InnerData.type == GameCommon.InteractItemType.CoinsDoubleGroup)
				{
					DoFly(si);
				}	
			}
		}
		time += 0.05f;

		if (globalGame)
		{
			time = 0;
		}
		if (GameFlow.Instance.CurrentState != (long)GameState.BossMode && time > existTime)
		{
			if (effectObj)
			{
				Destroy(effectObj);
			}
			Destroy(this);
		}
	}

	void DoFly(ScenceInteractItem si)
	{
		// Disabling the collider keeps later sphere scans from picking up the same item while it
		// flies.
		si.collider.enabled = false;
		si.gameObject.AddComponent<FlyObjControl>().StartMove(transform, 0, () =>
		{
			onMeetScenceInteractItem(si);
		});
	}

	private void OnDestroy()
	{
		if (effectObj)
		{
			Destroy(effectObj);
		}
	}

	//是否吸到物品回调
	public delegate void MeetScenceInteractItemHandler(ScenceInteractItem scenceInteractItem);
}
