/*
 * Drives a level monster that starts moving and attacking as the player approaches. Start reads
 * comma-separated settings from the item's simpleData: a part containing "a" sets the attack
 * distance after "a-" is stripped, and one containing "d" sets the move distance after "d-" is
 * stripped. Each frame, once the monster is less than moveDistance ahead of the player in z, it
 * starts its configured path, and below atkDistance it plays atk1; each happens only once.
 */
using UnityEngine;
using System;

public class MonsterControl : MonoBehaviour
{
	private Transform playerObj;
	private Animation _Anim;

	private string attackAnim = "atk1";
	private float atkDistance = 5;
	private float moveDistance = 5;

	private bool atked = false;
	private bool moved = false;
	private Transform cachedTransform;

	private ScenceInteractItem item;


	private void Start()
	{
		playerObj = GameFlow.Instance.LocalPlayerObj.transform;
		_Anim = GetComponentInChildren<Animation>();

		item = GetComponent<ScenceInteractItem>();

		//设定怪物的状态
		if (!string.IsNullOrEmpty(item.InnerData.simpleData))
		{
			// For example, "a-3,d-8" gives atkDistance 3 and moveDistance 8; both default to 5.
			string[] data = item.InnerData.simpleData.Split(',');
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i].Contains("a"))
				{
					atkDistance = Convert.ToSingle(data[i].Replace("a-", string.Empty));
				}

				if (data[i].Contains("d"))
				{
					moveDistance = Convert.ToSingle(data[i].Replace("d-", string.Empty));
				}
			}
		}

		cachedTransform = transform;
	}

	private void Update()
	{
		if (playerObj == null || GameFlow.Instance.LocalPlayerObj == null)
		{
			if (GameFlow.Instance.LocalPlayerObj == null)
				return;
			playerObj = GameFlow.Instance.LocalPlayerObj.transform;
		}

		//怪兽移动
		if (!moved)
		{
			// The z difference goes negative once the player passes, so the check also fires for a
			// monster already behind the player.
			if (cachedTransform.position.z - playerObj.position.z < moveDistance)
			{
				moved = true;
				SetMove(item);
			}
		}

		//怪兽攻击动画
		if (!atked && _Anim)
		{
			if (cachedTransform.position.z - playerObj.position.z < atkDistance)
			{
				atked = true;
				if (_Anim.GetClip(attackAnim) == null) { return; }
				// ClampForever holds the last attack frame instead of looping, and layer 2 lets
				// the clip take priority over lower-layer animations.
				_Anim[attackAnim].wrapMode = WrapMode.ClampForever;
				_Anim[attackAnim].layer = 2;
				_Anim.CrossFade(attackAnim);
			}
		}
	}

	//按照关卡路径进行移动
	public void SetMove(ScenceInteractItem item)
	{
		if (item == null)
		{
			return;
		}

		// A monster without a move parameter stays where it is.
		GameCommon.IIParam_Move moveParam = item.InnerData.GetParam<GameCommon.IIParam_Move>();
		if (moveParam == null)
		{
			return;
		}

		gameObject.AddComponent<PathMoveControl>().Move(moveParam);
	}
}
