/*
 * Revives the player as a ghost after a death. Start adds the role bonus to the duration, records
 * whether the player was grounded and picks a landing point. It then starts a coroutine that moves
 * the camera target there, plays an effect and, one second later, places the player, turns on
 * invincibility, swaps in ghost materials, adds a coin buff and resumes endless mode. Update
 * counts time only after that, then clears invincibility, kills the player and removes the
 * component. OnDestroy restores the saved materials and clears the ghost-state flag. getDeadPos is
 * read in Start, so it needs its value before the first frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region /// <summary>
/// 幽灵Buff之替代人偶，死亡后替代人偶复活
/// </summary>
#endregion
public class GhostControl : MonoBehaviour
{
	/// <summary>
	/// Base duration in seconds. Start adds the role bonus to it, and Update measures it only from
	/// the moment the revive finishes.
	/// </summary>
	private float existTime = 10.0f;//Buff存在时间
	private float time;

	//记录IdleMaterial中的原始mat
	private List<Material> playerMaterial;
	//变更后的mat
	private Material changeTarget;

	private PlayerBehaviour pb;
	private bool isPlayGrounded = false;
	private bool reviveOK = false;
	public Vector3 getDeadPos = Vector3.zero;
	private Vector3 revivePos = Vector3.zero;

	private void Start()
	{
		playerMaterial = new List<Material>();
		AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);

		pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();

		//结合量化表添加BUFF持续时间
		existTime += RoleAssetmanager.Instance.GetGhostDrugPro();

		///<summary>
		///判断玩家地面上的情况
		///</summary>
		///
		isPlayGrounded = pb.PawnContorl.isGrounded;
		GetSetPosition();

		//缓存中救生艇和幽灵状态
		pb.RelayOrGhostState = true;
	}
	
	private void Update()
	{
		// The timer stays frozen during the one-second revive coroutine, so ghost time starts when
		// the player is actually placed.
		if (!reviveOK) { return; }

		time += Time.deltaTime;
		// For example, a base of 10 s plus a bonus of 5 gives 15 s of ghost time before Dead is
		// called.
		if (time > existTime)
		{
			//恢复无敌
			(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;

			//死亡重生
			pb.Dead();
			//清理buff
			Destroy(this);
		}
	}

	/// <summary>
	/// 变换材质
	/// </summary>
	/// <param name="changeType">变更类型【0--->复活之前（人偶变鬼魂）1--->死亡之后（变回人偶）】</param>
	void ChangeMaterial(int changeType = 0)
	{
		if (changeType == 0)//变更鬼魂材质
		{
			changeTarget = AssetLoader.Instance.LoadMaterial("ghost_mat", "Prefabs/");
			//复活之前复制player对象的原始Material
			if (GameFlow.Instance.LocalPlayerObj)
			{
				SkinnedMeshRenderer[] playerSkin  = GameFlow.Instance.LocalPlayerObj.GetComponentsInChildren<SkinnedMeshRenderer>();
				for (int i = 0; i < playerSkin.Length; i++)
				{
					// Each shared material of a multi-material renderer is saved in order, and the
					// renderer gets two ghost materials. A single-material renderer saves and
					// swaps only its one material.
					if (playerSkin[i].sharedMaterials.Length > 1)//如果当前容器对象数组的长度是两位数
					{
						for (int j = 0; j < playerSkin[i].renderer.materials.Length; j++)
						{
							playerMaterial.Add(playerSkin[i].sharedMaterials[j]);
						}

						//变更为鬼魂状Material
						playerSkin[i].sharedMaterials = new Material[2]{ changeTarget, changeTarget};
					}
					else
					{
						playerMaterial.Add(playerSkin[i].sharedMaterial);
						playerSkin[i].sharedMaterial = changeTarget;
					}
				}
			}
		}
		else//变回人偶材质
		{
			int matNum = 0;

			SkinnedMeshRenderer[] playerSkin = GameFlow.Instance.LocalPlayerObj.GetComponentsInChildren<SkinnedMeshRenderer>();
			if (playerMaterial != null && playerSkin != null)
			{
				for (int i = 0; i < playerSkin.Length; i++)
				{
					if (playerSkin[i].sharedMaterials.Length > 1)//如果当前容器对象数组的长度是两位数
					{
						playerSkin[i].sharedMaterials = new Material[2] { playerMaterial[i + matNum], playerMaterial[i + matNum + 1] };
						matNum += playerSkin[i].sharedMaterials.Length - 1;
					}
					else
					{
						playerSkin[i].renderer.material = playerMaterial[i + matNum];
					}
				}
			}
		}
	}

	//计算出落点
	void GetSetPosition()
	{
		// A grounded death reuses the death spot itself as the landing point.
		if (isPlayGrounded)
		{
			revivePos = getDeadPos;
			StartCoroutine("SetPlayerPosition");
		}
		else
		{
			///<summary>
			///死亡坐标偏移后发射射线检测、向上偏移】
			///</summary>
			///
			bool isOK = false;
			RaycastHit hit;

			// Each try casts a ray down from 300 units above the death point, shifted i/2 units
			// along z. Because i/2 is integer division, z steps by one unit every two tries
			// (0,0,1,1,…,19).
			for (int i = 0; i < 40; i++)
			{
				Vector3 pos = getDeadPos + new Vector3(0, 300, i / 2);

				if (Physics.Raycast(pos, Vector3.down, out hit, 10000))
				{
					//继续向上偏移检测【Layer==Player或者Enemy】
					if (hit.transform.gameObject.layer == (int)GameCommon.EItemLayer.PLAYER ||
						hit.transform.gameObject.layer == (int)GameCommon.EItemLayer.ENEMY)
					{
						// Hits on the player or an enemy are skipped, so the player does not land
						// on top of them.
						continue;
					}
					else
					{
						isOK = true;
						revivePos = hit.point;
						///<summary>
						///调整玩家位置
						///</summary>
						StartCoroutine("SetPlayerPosition");
						break;
					}
				}
			}

			///<summary>
			///死亡坐标偏移后发射射线检测、两边【中心】向上偏移
			///</summary>
			///
			if (isOK) { return; }
			// If the first 40 tries find nothing, x is reset to 0 and up to 100 tries are made,
			// reaching 49 units ahead. If these fail too, SetPlayerPosition never starts and
			// reviveOK stays false.
			getDeadPos = new Vector3(0, getDeadPos.y, getDeadPos.z);
		
			for (int i = 0; i < 100; i++)
			{
				Vector3 pos = getDeadPos + new Vector3(0, 300, i / 2);
				
				if (Physics.Raycast(pos, Vector3.down, out hit, 10000))
				{
					//继续向上偏移检测【Layer==Player或者Enemy】
					if (hit.transform.gameObject.layer == (int)GameCommon.EItemLayer.PLAYER ||
						hit.transform.gameObject.layer == (int)GameCommon.EItemLayer.ENEMY)
					{
						continue;
					}
					else
					{
						revivePos = hit.point;
						///<summary>
						///调整玩家位置
						///</summary>
						StartCoroutine("SetPlayerPosition");
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// The camera target moves to the landing point first. The player follows after a one-second
	/// wait while the revive effect plays.
	/// </summary>
	IEnumerator SetPlayerPosition() 
	{
		//创建一个新的空对象，作为相机跟随
		GameObject reviveTrs = new GameObject();
		reviveTrs.transform.position = revivePos;
		reviveTrs.AddComponent<CharacterController>();
		RuntimeGlobalValue.FollowCamera.lookAtTarget = reviveTrs.transform;

		///<summary>
		///实例化/销毁复活的特效
		///</summary>
		///
		EffectAssetManager.CreateEffect("effect_fuhuo", revivePos, (obj) => {
			EffectAssetManager.DestroyEffect(obj, 1);
		});

		yield return new WaitForSeconds(1.0f);

		pb.transform.position = revivePos;

		//设置短暂无敌
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = true;

		//变为鬼魂状态
		ChangeMaterial();

		//添加吸金Buff
		pb.gameObject.AddComponent<FullScreenCoinControl>();

		Destroy(reviveTrs);
		pb.gameObject.transform.GetComponent<CharacterController>().enabled = true;//必须在协程中恢复

		// Setting reviveOK last starts the Update timer only once the player is placed and
		// resumed.
		reviveOK = true;
		(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).Resume(pb);
	}

	/// <summary>
	/// Runs when Update destroys the component, swapping the materials saved by ChangeMaterial(0)
	/// back onto the player's renderers.
	/// </summary>
	private void OnDestroy()
	{
		//将人偶变回原形
		if (reviveOK)
			ChangeMaterial(1);

		//操作状态变量
		pb.RelayOrGhostState = false;
	}
}
