/*
 * Runs the boss-fight stage of the game flow. On entry it shows a splash and loads the Boss scene
 * group; once that is loaded, it places the player, boss, pets and camera. While running, it
 * counts down exitTime and streams further scene segments as the player's travelled distance nears
 * the loaded length. It switches to EndlessMode when the boss dies or time runs out, and on exit
 * it removes the boss and clears the Boss scenes.
 */
using UnityEngine;
using GameCommon;
using System.Collections.Generic;
using System.Collections;

public class G_BossMode : G_BaseMode
{
    /// <summary>
    /// posOk marks that the first loaded segment has been moved to the spawn height. checking means
    /// enough length is loaded to start watching for a refill in Run.
    /// </summary>
    bool posOk;
    bool checking;

    /// <summary>
    /// Seconds left in the fight; Reset puts it back to 15.
    /// </summary>
    public float exitTime = 15.0f;
    public G_BossMode(long id) : base(id)
    {
       
    }

    public override void Reset()
    {
        base.Reset();
        // The player spawns 3000 up, matching where Enter moves the first loaded root.
        startPos = Vector3.up * 3000.0f;
        posOk = false;
        checking = false;
        totalDistance = 0.0f;
        exitTime = 15.0f;
    }
    
    /// <summary>
    /// 进入状态
    /// </summary>
    /// <param name="owner"></param>
    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
        
        UIManager.Instance.ShowUI(UINames.UI_SplashScreen, true);

        Reset();

        pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        // Each ready segment adds its Length to totalDistance, and once that passes 60 the Run
        // check is armed. Only the first root is lifted to 3000 up, so it sits under the spawn
        // point.
        SceneAssetManager.Instance.OnSceneReady = (root) =>
        {
            totalDistance += root.Length;
            if (totalDistance > 60.0f)
            {
                checking = true;
            }
            if (!posOk)
            {
                posOk = true;
                root.transform.position = Vector3.up * 3000.0f;
            }
        };

        SceneAssetManager.Instance.LoadSceneGroup(SceneData.SceneType.Boss, () =>
        {
            // OnBegin needs the loaded scene, so it runs from the load callback, and the splash
            // closes after it.
            OnBegin(owner);

            UIManager.Instance.CloseUI(UINames.UI_SplashScreen);
        });
    }
    /// <summary>
    /// 开始
    /// </summary>
    void OnBegin(GameFlow owner)
    {
        pb.gameObject.transform.localScale = Vector3.one;
        pb.transform.position = startPos;
        pb.FightingBoss = owner.CreateBoss((int)BossBehaviour.eState.CATAPULTMAGIC, null).GetComponent<BossBehaviour>();

        // Pets take fixed offsets by slot: 0 and 1 sit 0.5 behind, 2 and 3 sit 0.8 behind, and odd
        // slots are higher (1.4 versus 1.0). Slots beyond 3 reuse the slot-0 offset.
        if (pb.FollowPets != null)
        {
            for (int i = 0; i < pb.FollowPets.Length; i++)
            {
                PetBehaviour pet = pb.FollowPets[i];
                if (pet != null)
                {
                    Vector3 offset;
                    switch (i)
                    {
                        case 0:
                            offset = new Vector3(0.0f, 1.0f, -0.5f);
                            break;
                        case 1:
                            offset = new Vector3(0.0f, 1.4f, -0.5f);
                            break;
                        case 2:
                            offset = new Vector3(0.0f, 1.0f, -0.8f);
                            break;
                        case 3:
                            offset = new Vector3(0.0f, 1.4f, -0.8f);
                            break;
                        default:
                            offset = new Vector3(0.0f, 1.0f, -0.5f);
                            break;
                    }
                    pet.SetFollow(pb, offset, 0.0f);
                }
            }
        }

        FollowCameraBase.SetCamera_Boss(pb.transform);

        pb.PawnContorl.OnMoveDelta = (v) =>
        {
            // overrunDistance grows by each move delta's length and is shown as the run distance.
            overrunDistance += v.magnitude;
            UIManager.UIEventNotify(UIEventType.ShowDisctance, overrunDistance);
        };

        AudioController.Instance.Play(SoundID.Background_Music, true);
    }
    /// <summary>
    /// 持续运行
    /// </summary>
    /// <param name="owner"></param>
    public override void Run(GameFlow owner)
    {
        base.Run(owner);
        
        exitTime -= Time.deltaTime;

        if (checking)
        {
            // When the player is within 60 of the loaded length, another segment loads: for
            // example, 120 loaded and 70 run gives 50. If more than 2 Boss scenes are cached, the
            // one at index 0 is dropped first. OnSceneReady re-arms checking once the total passes
            // 60.
            if (Mathf.Abs(overrunDistance - totalDistance) < 60.0f)
            {
                checking = false;
                if (SceneAssetManager.Instance.GetCacheCount(SceneData.SceneType.Boss) > 2)
                {
                    SceneAssetManager.Instance.RemoveCache(SceneData.SceneType.Boss, 0);
                }
                SceneAssetManager.Instance.LoadSceneAuto();
            }
        }

        if (!pb.FightingBoss)
        {
            return;
        }

        // Boss death and a timeout after 15 seconds both lead to EndlessMode.
        if (pb.FightingBoss.State == BossBehaviour.eBossState.Death || exitTime < 0.0f)
        {
            owner.SetState((long)GameState.EndlessMode);
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);

        if (pb.FightingBoss)
        {
            pb.FightingBoss.RemoveBoss(pb);
        }
        // The scene callback is cleared so later loads no longer change this mode's counters.
        SceneAssetManager.Instance.OnSceneReady = null;
        SceneAssetManager.Instance.Clear(SceneData.SceneType.Boss);
    }

    public override IEnumerator OnExitTransition(GameFlow owner)
    {
        
        // The exit transition shows the splash for one frame before closing it.
        UIManager.Instance.ShowUI(UINames.UI_SplashScreen, false);
        yield return null;
        UIManager.Instance.CloseUI(UINames.UI_SplashScreen);
    }
}
