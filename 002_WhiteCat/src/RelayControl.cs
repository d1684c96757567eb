/*
 * Replaces the dead local player with a random relay character and revives it near the death
 * point. Start does three steps in order. SetOldPlayer records grounding and destroys the player
 * and its pets. GetSetPosition picks a revive point and starts SetPlayerPosition, and SetNewPlayer
 * spawns the new player into pb. The coroutine moves pb and sets reviveOK, which Update turns into
 * resuming endless mode with a shield.
 */
using UnityEngine;
using System.Collections;


public class RelayControl : MonoBehaviour {

	private PlayerBehaviour pb;
	private bool isPlayGrounded;

	public Vector3 getDeadPos = Vector3.zero;
	private Vector3 revivePos = Vector3.zero;
	private bool reviveOK;

	void Start () {
		SetOldPlayer();
		// SetPlayerPosition starts before SetNewPlayer assigns pb. This works because it first
		// touches pb only after its one-second wait.
		GetSetPosition();
		SetNewPlayer();
	}


	// Update is called once per frame
	void Update () {
		if(reviveOK){
			(GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).Resume(pb);
			pb.gameObject.AddComponent<ShieldControl>();
			Destroy(this);
		}
	}

	private void SetNewPlayer(){
		// Int Random.Range excludes the maximum, so roleId is 1, 2 or 3. RabbitControl reads
		// RelayRoleID later.
		int roleId = Random.Range(1,4);
		SaveDataManager.RelayRoleID = roleId;
		UIManager.UIEventNotify(UIEventType.ShowSkillTransform,roleId);
		pb = GameFlow.Instance.CreateLocalPlayerByRoleID(roleId).GetComponent<PlayerBehaviour>();
		pb.gameObject.AddComponent<AudioListener>();
		pb.gameObject.AddComponent<AudioSource>();
		AudioController.Instance.SetAudioSource(pb.gameObject);
		// The collider stays off until SetPlayerPosition has moved the player and enabled its
		// CharacterController.
		pb.PawnContorl.collider.enabled = false;
		int petId = SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton);
		if(petId != 0){
			pb.FollowPets[0] = GameFlow.Instance.CreatePetByID(petId).GetComponent<PetBehaviour>();
		}
		UIManager.UIEventNotify(UIEventType.ShowSkillTransform,roleId);
	}

	private void SetOldPlayer(){
		CharacterController OldPlayerController = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>().PawnContorl;
		isPlayGrounded = OldPlayerController.isGrounded;
		for(int i = 0; i < GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>().FollowPets.Length; i++){
			if(GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>().FollowPets[i] != null){
				Destroy(GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>().FollowPets[i].gameObject);
			}
		}
		Destroy(GameFlow.Instance.LocalPlayerObj);
		AudioController.Instance.Play(GameCommon.SoundID.UI_SwithRole);
	}

	private void GetSetPosition(){
		if(isPlayGrounded){
			revivePos = getDeadPos;
			StartCoroutine("SetPlayerPosition");
		}
		else{
			bool findGround = false;
			RaycastHit hitInfo;
			for(int i = 0; i < 40; i++){
				// i / 2 is integer division, so the probe moves forward one unit every two tries.
				// For example, i = 5 gives z + 2, and the 40 tries reach z + 19.
				Vector3 rayStart = getDeadPos + new Vector3(0,300,i / 2);
				if(Physics.Raycast(rayStart,Vector3.down,out hitInfo, 10000)){
					// Hits on interact items or ponds are skipped, so the player is not revived on
					// top of them.
					if(hitInfo.transform.gameObject.layer != (int)GameLayer.Interact_Item && hitInfo.transform.gameObject.layer != (int)GameLayer.Pond){
						findGround = true;
						revivePos = hitInfo.point + Vector3.up * 0.1f;
						StartCoroutine("SetPlayerPosition");
						break;
					}
					else{
						continue;
					}
				}
			}
			if(findGround){
				return;
			}
			// Retries from x = 0 with 160 probes, reaching z + 79. If this also finds nothing, no
			// coroutine starts and reviveOK stays false.
			getDeadPos = new Vector3(0,getDeadPos.y,getDeadPos.z);
			for(int i = 0; i < 8*20; i++){
				Vector3 rayStart = getDeadPos + new Vector3(0,300,i / 2);
				if(Physics.Raycast(rayStart,Vector3.down,out hitInfo, 10000)){
					if(hitInfo.transform.gameObject.layer != (int)GameLayer.Interact_Item && hitInfo.transform.gameObject.layer != (int)GameLayer.Pond){
						revivePos = hitInfo.point + Vector3.up * 0.1f;
						StartCoroutine("SetPlayerPosition");
						break;
                    }
                    else{
						continue;
					}
				}
			}
		}

	}

	IEnumerator SetPlayerPosition(){
		// A temporary object with its own CharacterController gives the camera a target at the
		// revive point before the player is moved there.
		GameObject reviveTrs = new GameObject();
		reviveTrs.transform.position = revivePos;
		reviveTrs.AddComponent<CharacterController>();
		
		/// 镜头复位
		RuntimeGlobalValue.FollowCamera.lookAtTarget = reviveTrs.transform;
		(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
		
		EffectAssetManager.CreateEffect("effect_fuhuo",revivePos, (go) => {
			EffectAssetManager.DestroyEffect(go, 1f);
		});
		yield return new WaitForSeconds(1f);
		pb.transform.position = revivePos;
		pb.gameObject.AddComponent<FullScreenCoinControl>();
		Destroy(reviveTrs);
		(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
		pb.transform.gameObject.GetComponent<CharacterController>().enabled = true;
		yield return null;
		// Set only after a further frame, so Update resumes the game no earlier than the next
		// frame.
		reviveOK = true;
	}



}
