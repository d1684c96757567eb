/*
 * Runs the endless-run game mode. On entry it builds a queue of scene section ids and preloads an
 * opening set chosen by the guide progress value. It then places the player, pets and camera and
 * starts running. The player's move-delta callback adds up distance in overrunDistance, and
 * totalDistance grows each time the scene manager reports a loaded section through OnSceneReady.
 * Run compares the two and, when the player nears the loaded end, requests the next section id.
 * Exit stores position and distance so a later Enter resumes instead of rebuilding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;
using static GameCommon.SceneData;
using System;

public class G_EndlessMode : G_BaseMode
{
	/// <summary>
	/// Set when a section becomes ready, or at Enter if normal scenes are already cached. Run
	/// clears it after requesting one section, so each ready notification leads to at most one new
	/// load request.
	/// </summary>
	private bool checking;
	/// <summary>
	/// Distance saved by Exit and restored by Enter when totalDistance is already nonzero.
	/// </summary>
	private float lastOverrun;
	/// <summary>
	/// CreateLoadQueue loops from this value while i &lt; 1, so a value of 1 or more adds no
	/// section groups, only the repeating ids.
	/// </summary>
	public static int StartIndex = 0;
	private Queue<int> loadQueue = new Queue<int>();
	public G_EndlessMode(long id) : base(id)
	{

	}

    /// <summary>
    /// Distance counts from z 22: a start z of 22 gives overrunDistance 0, and z 50 gives 28.
    /// </summary>
    public Vector3 StartPosition{
        set{
            startPos = value;
            this.overrunDistance = startPos.z - 22;
        }
        get{
            return startPos;
        }
    }

    public override void Reset ()
    {
        base.Reset();
        // Matches the z 22 origin, so the zero distance set below agrees with this start position.
        startPos = new Vector3(0,0,22);
        overrunDistance = 0;

        UI_ActionPro.ClearUserCount();
    }

	public override void Enter (GameFlow owner)
	{
		base.Enter (owner);

		UIManager.Instance.ShowUI("UI_Loading", null);
		
		UIManager.UIEventNotify(UIEventType.ShowPauseBtn, 1);
		
        // With normal scenes still cached, Run can start checking distance before any new section
        // reports ready.
        if(SceneAssetManager.Instance.GetCacheCount(SceneData.SceneType.Normal) > 0)
        {
			checking = true;
		}

		// Replaced on every Enter and cleared in Exit. Each ready section's root.Length extends
		// the loaded distance that Run compares against.
		SceneAssetManager.Instance.OnSceneReady = (root) =>
        {
			this.totalDistance += root.Length;
			checking = true;
		};

		// Zero loaded distance means a fresh run. Otherwise the mode is being re-entered and
		// reuses the loaded scenes.
		if(totalDistance == 0)
        {
			CreateLoadQueue();

            // A Guide_TouchFinish of -1, set when progress 102 completes in OnBegin, forces the
            // opening-guide path at progress 0.
            if (SaveDataManager.Guide_TouchFinish == -1)
            {
                SaveDataManager.GuideProgress = 0;
            }

			// The branches differ in start position, whether section 0 is loaded first, how many
			// queued ids are taken, and whether backgrounds load before OnBegin. Progress values
			// not listed issue no load, so OnBegin is not reached from here.
			if(SaveDataManager.GuideProgress == 0)//前置缓存并开始，加载第一段的后两段，开局播开场动画，成就按钮现实
            {
				startPos = new Vector3(0,0.1f,22);

                SceneAssetManager.Instance.LoadScenes(new int[]{GetNextId(),GetNextId(),GetNextId()} , 
				()=>{
                    SceneAssetManager.Instance.LoadBackgrounds(() => {
                        OnBegin(owner);
                    });
				});
			}
            else if (SaveDataManager.GuideProgress == 1)//衔接缓存并开始，成就按钮现实，当前为开局播开场动画
            {
				startPos = new Vector3(0,0,15);
				
                SceneAssetManager.Instance.LoadScenes(new int[]{0,GetNextId(),GetNextId(),GetNextId()} , 
                ()=>{
                    SceneAssetManager.Instance.LoadBackgrounds(() => {
                        OnBegin(owner);
                    });
				});
			}
            else if (SaveDataManager.GuideProgress == 2)//衔接缓存，不开始，成就按钮现实
            {
				startPos = new Vector3(0,0,15);
				
                SceneAssetManager.Instance.LoadScenes(new int[]{0,GetNextId(),GetNextId()} , 
                ()=>{
					OnBegin(owner);
				});
			}
            else if (SaveDataManager.GuideProgress == 3)//自然缓存并等待变形，成就按钮现实
            {
                startPos = new Vector3(0, 0, 22);

                SceneAssetManager.Instance.LoadScenes(new int[] { 0, GetNextId(), GetNextId() },
                () =>
                {
                    OnBegin(owner);
                });
            }
            else if (SaveDataManager.GuideProgress == 4)//自然缓存并等待变形，成就按钮现实
            {
                startPos = new Vector3(0, 0, 22);

                SceneAssetManager.Instance.LoadScenes(new int[] { 0, GetNextId(), GetNextId() },
                () =>
                {
                    OnBegin(owner);
                });
            }
            else if (SaveDataManager.GuideProgress == 5)//自然缓存并等待变形，成就按钮现实
            {
                startPos = new Vector3(0, 0, 22);

                SceneAssetManager.Instance.LoadScenes(new int[] { 0, GetNextId(), GetNextId() },
                () =>
                {
                    OnBegin(owner);
                });
            }
            else if (SaveDataManager.GuideProgress == 101 || SaveDataManager.GuideProgress == 102)//自然缓存并等待变形，成就按钮现实
            {
                startPos = new Vector3(0, 0, 22);

                SceneAssetManager.Instance.LoadScenes(new int[] { GetNextId(), GetNextId(), GetNextId(), GetNextId() },
                () =>
                {
                    SceneAssetManager.Instance.LoadBackgrounds(()=>{
                        OnBegin(owner);
                    });
                });
            }
		}else{
			SceneAssetManager.Instance.currentType = SceneType.Normal;
			// Restored directly because the StartPosition setter, which would recompute distance
			// from z, is not used on this path.
			overrunDistance = lastOverrun;

			OnBegin(owner);
		}
	}

	private void OnBegin(GameFlow owner)
	{
        Debuger.Log("G_EndlessMode:OnBegin");
		pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		pb.PawnContorl.Reset();
		// Lifted 0.1 above the start point. The normal-scene branch at the end of this method
		// resets it to startPos exactly.
		pb.transform.position = startPos + Vector3.up * 0.1f;
		pb.transform.rotation = Quaternion.identity;
		
		if (pb.FollowPets != null){
			for (int i = 0; i < pb.FollowPets.Length; i ++)
			{
				var pet = pb.FollowPets[i];
				if (pet != null)
				{
					// Slots 0–3 combine heights 0.3 or 0.7 with depths -0.5 or -0.8. Pets at index
					// 4 or higher keep this default slot-0 offset.
					Vector3 followPos = new Vector3(0f, 0.3f, -0.5f);
					switch(i){
					case 0:
						followPos = new Vector3(0f, 0.3f, -0.5f);
						break;
					case 1:
						followPos = new Vector3(0f, 0.7f, -0.5f);
						break;
					case 2:
						followPos = new Vector3(0f, 0.3f, -0.8f);
						break;
					case 3:
						followPos = new Vector3(0f, 0.7f, -0.8f);
						break;
					}
					pet.SetFollow(pb, followPos, 45f);
				}
			}
	    }
		FollowCameraBase.SetCamera_Normal(pb.transform);
		// Only the forward z component of each move counts. Meters are truncated, so 12.9 reports
		// as 12.
		pb.PawnContorl.OnMoveDelta = (v)=>{
			this.overrunDistance += v.z;
            GameFlow.Instance.OneTurnData.meters = (int)this.overrunDistance;
			UIManager.UIEventNotify(UIEventType.ShowDisctance , overrunDistance);

			GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.RunOverMeter ,(int)overrunDistance);
		};

		AudioController.Instance.Play(SoundID.Background_Music,true);
		pb.SetState(PlayerState.eRun);

        UIManager.Instance.ShowUI("UI_Main", null);
        UIManager.Instance.CloseUI("UI_Loading", false);
        //==================为开始引导延时关闭所有UI的兼容=====================
        if (SaveDataManager.GuideProgress == 101 || SaveDataManager.GuideProgress == 102)
        {
            UIManager.UIEventNotify(UIEventType.ShowPauseBtn, 0);
            if (SaveDataManager.GuideProgress == 102)//完成开局引导
            {
                SaveDataManager.Guide_TouchFinish = -1;
            }
        }
        else
        {
            UIManager.UIEventNotify(UIEventType.ShowPauseBtn, 1);
        }
        //=====================================================================

        if (overrunDistance <= 10)
        {
            GameStartControl();
        }

		if(npc != null)
			GameObject.Destroy(npc);

        //普通场景
        if(SaveDataManager.GuideProgress != 0  && SaveDataManager.GuideProgress != 101 && SaveDataManager.GuideProgress != 102)
        {
            UIManager.Instance.CloseUI("UI_Main", false);
			owner.SetState((long)GameState.GuideMode);
        }
        else
        {
            pb.transform.position = startPos;
        }
	}

	public override void Run (GameFlow owner)
	{
		// Skips updates until OnBegin or Resume has bound the player.
		if(pb == null || pb.PawnContorl == null){
			return;
		}
		base.Run (owner);

		if(checking)
        {

			// With totalDistance 300 and overrunDistance 245, the difference of 55 is under 60, so
			// the next section loads. Because of Abs, it also fires when the player is up to 60
			// past the end.
			if (Mathf.Abs(overrunDistance - totalDistance) < 60)
            {
				checking = false;

                // Keeps the cache bounded by dropping the entry at index 0 once three or more are
                // held.
                if (SceneAssetManager.Instance.GetCacheCount(SceneData.SceneType.Normal) >= 3)
                {
					SceneAssetManager.Instance.RemoveCache(SceneData.SceneType.Normal ,0);
				}

                SceneAssetManager.Instance.LoadSceneNext(GetNextId());
			}
		}
	}
	
	public override void Exit (GameFlow owner)
	{
		base.Exit (owner);
		// Saved so OnBegin places the player back here on the next Enter.
		startPos = pb.transform.position;
		lastOverrun = overrunDistance;
		SceneAssetManager.Instance.OnSceneReady = null;
	}

	/// <summary>
	/// Rebinds pets, camera and the distance callback as OnBegin does. It does not reset the pawn
	/// or its position, and it re-enables pawn movement.
	/// </summary>
	public void Resume(PlayerBehaviour _pb)
    {
		pb = _pb;
		if (pb.FollowPets != null){
			for (int i = 0; i < pb.FollowPets.Length; i ++)
			{
				var pet = pb.FollowPets[i];
				if (pet != null)
				{
					Vector3 followPos = new Vector3(0f, 0.3f, -0.5f);
					switch(i){
					case 0:
						followPos = new Vector3(0f, 0.3f, -0.5f);
						break;
					case 1:
						followPos = new Vector3(0f, 0.7f, -0.5f);
						break;
					case 2:
						followPos = new Vector3(0f, 0.3f, -0.8f);
						break;
					case 3:
						followPos = new Vector3(0f, 0.7f, -0.8f);
						break;
					}
					pet.SetFollow(pb, followPos, 45f);
				}
			}
	    }
		pb.PawnContorl.enablePawnMove = true;
		(RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
		FollowCameraBase.SetCamera_Normal(pb.transform);

		pb.PawnContorl.OnMoveDelta = (v)=>{
			this.overrunDistance += v.z;
            GameFlow.Instance.OneTurnData.meters = (int)this.overrunDistance;
			UIManager.UIEventNotify(UIEventType.ShowDisctance , overrunDistance);

			GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.RunOverMeter ,(int)overrunDistance);
		};
		
		AudioController.Instance.Play(SoundID.Background_Music,true);
		pb.SetState(PlayerState.eRun);
	}

    private GameObject npc = null;

    private static Action<string> ib;

	/// <summary>
	/// 开局加速
	/// </summary>
	void GameStartControl(){
		//开局加速
        if (SaveDataManager.StartAddSpeedProCount > 0)
        {
			// The count check happens before the prompt, so the decrement inside the callback
			// relies on the count still being positive.
			UI_ActionPro.ShowPro("actionSprint" ,(b)=>{
                if (b == "sprint")
                {
					GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.UseStartSprint , 1);
					SaveDataManager.StartAddSpeedProCount -=1;
					JavaCommunication.Instance.OnTDEvent("道具购买与使用","道具购买与使用","开局加速使用次数");
					GameFlow.Instance.LocalPlayerObj.AddComponent<StartSprintControl>();
				}
			});
		}
		if(SaveDataManager.MagentProoCount > 0)
        {
			SaveDataManager.MagentProoCount -= 1;
			GameFlow.Instance.LocalPlayerObj.AddComponent<MagnetControl>().globalGame = true;
			JavaCommunication.Instance.OnTDEvent("道具购买与使用" , "道具购买与使用" , "吸铁石使用次数");
		}
	}

	/// <summary>
	/// With StartIndex 0, the loop runs once with offset 0 and picks sections 1, 2 or 8, 3, 4 or 9,
	/// 5, 6 or 10, and 7. Each section expands to its scene group, and 501 repetitions of ids 31–40
	/// (5010 ids) follow.
	/// </summary>
	private void CreateLoadQueue()
    {
		List<int> sectionIds = new List<int>();
		List<int> loadIds = new List<int>();
		for (int i = StartIndex; i < 1; i++)
		{
			// Scales the index into a block of ten ids. The loop's i++ then acts on the scaled
			// value, so with start 0 the loop ends after one pass.
			i *= 10;
			sectionIds.Add(1 + i);//开局洞顶
			if(choice) sectionIds.Add(2 + i); else sectionIds.Add(8 + i);//横提示一
			sectionIds.Add(3 + i); // 横
			if(choice) sectionIds.Add(4 + i); else sectionIds.Add(9 + i);//横提示二
			sectionIds.Add(5 + i); // 横
			if(choice) sectionIds.Add(6 + i); else sectionIds.Add(10 + i);//竖提示
			sectionIds.Add(7 + i); // 竖
		}
		
		for (int i = 0; i < sectionIds.Count; i++)
		{
			loadIds.AddRange(SceneAssetManager.Instance.GetSceneGroup(SceneType.Normal , sectionIds[i], false));
		}
		
		for (int i = 0; i <= 500; i ++)
		{
			for(int j = 31; j <= 40; j ++)
			{
				loadIds.Add(j);
			}
		}
		
		loadQueue = new Queue<int>(loadIds);
	}
	
	/// <summary>
	/// Once the queue is exhausted, every call returns 44.
	/// </summary>
	private int GetNextId()
    {
		if(loadQueue.Count > 0)
        {
			return loadQueue.Dequeue();
		}else{
			return 44;
		}
	}

    /// <summary>
    /// Each read is a new random draw, so every alternative in CreateLoadQueue is decided
    /// independently.
    /// </summary>
    public bool choice
    {
        get
        {
            return UnityEngine.Random.value > 0.5f;
        }
    }
}
