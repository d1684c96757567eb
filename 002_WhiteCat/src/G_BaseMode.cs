/*
 * Serves as a game-flow state that the mode subclasses extend, and holds the shared reactions to
 * everything the player touches in a run. Each collision handler takes a ScenceInteractItem and
 * branches on its InnerData.type. It then updates the per-run counters in
 * GameFlow.Instance.OneTurnData, changes the player's state through pb, spawns short-lived
 * effects, posts task-progress events and usually returns the item to InteractAssetManager. Enter
 * and Exit only start the transition coroutines on the owner, so subclasses override those
 * coroutines for timed work. A subclass must assign pb before the handlers run; two of them return
 * early when it is missing.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 模式的状态
/// </summary>
public class G_BaseMode : FSMState<GameFlow>
{
    /// <summary>
    /// The player the handlers act on. It is never assigned here, so a subclass sets it (G_BossMode
    /// does so in Enter) before collisions arrive.
    /// </summary>
    protected PlayerBehaviour pb;
    /// <summary>
    /// Static, so the last treasure-box effect names are shared by every mode instance; OnGetPoint
    /// writes them just before creating the effects.
    /// </summary>
    public static string boxEffectName;
    public static string boxModeName;

    /// <summary>
    /// Spawn point used by subclasses; Reset puts it back to the origin, and G_BossMode overrides
    /// that value.
    /// </summary>
    protected Vector3 startPos = Vector3.zero;
    public G_BaseMode(long id) : base(id)
    {
        // Reset is virtual, so a subclass override runs here too, before the subclass constructor
        // body.
        Reset();
    }

    /// <summary>
    /// 起点
    /// </summary>
    public Vector3 StartPosition
    {
        get { return startPos; }
        set { startPos = value; }
    }

    /// <summary>
    /// 玩家跑过的距离
    /// </summary>
    public float totalDistance;

    /// <summary>
    /// 场景滚动的距离
    /// </summary>
    public float overrunDistance;

    /// <summary>
    /// When true, OnMeetTrap knocks most obstacles away instead of killing the player; touching a
    /// Rope sets it.
    /// </summary>
    public bool invincible;

    /// <summary>
    /// 重置数据
    /// </summary>
    public virtual void Reset()
    {
        startPos = Vector3.zero;
        totalDistance = 0.0f;
        overrunDistance = 0.0f;
    }

    public override void Enter(GameFlow owner)
    {
        // The transition runs as a coroutine on the owner, so Enter returns at once and the
        // transition continues over later frames.
        owner.StartCoroutine(OnEnterTransition(owner));
    }

    public override void Run(GameFlow owner)
    {
    }

    public override void Exit(GameFlow owner)
    {
        // As in Enter, the exit transition runs on the owner and may still be running after Exit
        // returns.
        owner.StartCoroutine(OnExitTransition(owner));
    }

    public virtual IEnumerator OnEnterTransition(GameFlow owner)
    {
        // The default transition only waits one frame; subclasses override it to do work around
        // that wait.
        yield return null;
    }

    public virtual IEnumerator OnExitTransition(GameFlow owner)
    {
        yield return null;
    }

    /// <summary>
    /// 拿到一个点
    /// </summary>
    /// <param name="item"></param>
    public void OnGetPoint(ScenceInteractItem item)
    {
        // Each coin type adds to its own counter in OneTurnData and plays its sound. Group pickups
        // add several at once: a CoppersGroup adds 4 copper coins and a SilversGroup 2 silver.
        // Only the single Coin posts GetCoin task progress.
        switch (item.InnerData.type)
        {
            case GameCommon.InteractItemType.CopperCoin:
                GameFlow.Instance.OneTurnData.copperCoins++;
                AudioController.Instance.PlayByKeyName("EatCopperCoin");
                break;
            case GameCommon.InteractItemType.SilverCoin:
                GameFlow.Instance.OneTurnData.silverCoins++;
                AudioController.Instance.PlayByKeyName("EatSilverCoin");
                break;
            case GameCommon.InteractItemType.Coin:
                GameFlow.Instance.OneTurnData.AddCoin(1);
                AudioController.Instance.PlayByKeyName("EatCoin");
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.GetCoin,1);
                break;
            case GameCommon.InteractItemType.CoppersGroup:
                GameFlow.Instance.OneTurnData.copperCoins += 4;
                AudioController.Instance.PlayByKeyName("EatCoin");
                break;
            case GameCommon.InteractItemType.SilversGroup:
                GameFlow.Instance.OneTurnData.silverCoins += 2;
                AudioController.Instance.PlayByKeyName("EatCoin");
                break;
            case GameCommon.InteractItemType.CoinsGroup:
                GameFlow.Instance.OneTurnData.AddCoin(1);
                AudioController.Instance.PlayByKeyName("EatCoin");
                break;
            case GameCommon.InteractItemType.CoinsDoubleGroup:
                GameFlow.Instance.OneTurnData.AddCoin(2);
                AudioController.Instance.PlayByKeyName("EatCoin");
                break;
            case GameCommon.InteractItemType.TreasureBox:
                {
                    // A treasure box picks one of three model names by modelId 0, 1 or 2 and
                    // spawns that model 0.5 above and 1.5 ahead of the box. Unlike the other
                    // effects here, its callback schedules no destruction.
                    if (item.InnerData.modelId == 0)
                    {
                        boxModeName = "TreasureBox_Energy_hong";
                    }
                    else if (item.InnerData.modelId == 1)
                    {
                        boxModeName = "TreasureBox_Energy_lan";
                    }
                    else if (item.InnerData.modelId == 2)
                    {
                        boxModeName = "TreasureBox_Energy_zi";
                    }
                    
                    var itemPos = item.transform.position;
                    {
                        Vector3 keyPosition = new Vector3(itemPos.x, itemPos.y + 0.5f, itemPos.z + 1.5f);

                        EffectAssetManager.CreateEffect(boxModeName, keyPosition, (o) =>
                        {

                        });
                    }
                    break;
                }
            default:
                // Any other type gets the generic item sound.
                AudioController.Instance.Play(GameCommon.SoundID.EatItem);
                break;
        }
        // After the switch, a treasure box also gets a burst effect chosen by the same modelId,
        // and every other pickup gets the coin-eat effect; both are destroyed after 0.5 seconds.
        if (item.InnerData.type == GameCommon.InteractItemType.TreasureBox)
        {
            if (item.InnerData.modelId == 0)
            {
                boxEffectName = "res_04_baoxiang_hong";
            }
            else if (item.InnerData.modelId == 1)
            {
                boxEffectName = "res_04_baoxiang_lan";
            }
            else if (item.InnerData.modelId == 2)
            {
                boxEffectName = "res_04_baoxiang_zi";
            }
            EffectAssetManager.CreateEffect(boxEffectName, item.transform.position, (o) =>
            {
                EffectAssetManager.DestroyEffect(o, 0.5f);
            });
        }
        else
        {
            EffectAssetManager.CreateEffect("paoku_eat_jinbi_effect_01_all", item.transform.position, (o) =>
            {
                EffectAssetManager.DestroyEffect(o, 0.5f);
            });
        }

        // Score popups go through pb.EatCoin only for the three single coin types and the copper,
        // silver and coin groups; CoinsDoubleGroup, treasure boxes and other items skip it.
        if (item.InnerData.type == GameCommon.InteractItemType.CopperCoin || item.InnerData.type == GameCommon.InteractItemType.SilverCoin || item.InnerData.type == GameCommon.InteractItemType.Coin ||
            item.InnerData.type == GameCommon.InteractItemType.CoppersGroup || item.InnerData.type == GameCommon.InteractItemType.SilversGroup || item.InnerData.type == GameCommon.InteractItemType.CoinsGroup)
        {
            int score = RewardAssetManager.Instance.CurrentScore();
            pb.EatCoin(item,score);
        }

        // The item is returned to the pool last, after every use of its transform and data above.
        InteractAssetManager.Instance.RecycleItem(item);
    }

    /// <summary>
    /// Handles stomping a monster from above. It bounces the player up, counts the kill, knocks the
    /// monster away and spawns a Coin at the monster's position that flies to the player with 0.1.
    /// The current score is then shown and posted as GetPoints task progress.
    /// </summary>
    private void OnTreadMonster(ScenceInteractItem item)
    {
        pb.SetState(PlayerBehaviour.StateUpFly);
        GameFlow.Instance.OneTurnData.monsters++;
        PathMoveControl.FlyOff(item.gameObject, true);

        ScenceInteractItem coin = ScenceInteractObjectManager.Instance.CreatItem(GameCommon.InteractItemType.Coin, item.gameObject.transform.position);
        coin.gameObject.AddComponent<FlyObjControl>().FlyCoinMove(pb.gameObject.transform,0.1f);

        GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.WipeSmallMonster);
        int score = RewardAssetManager.Instance.CurrentScore();
        UIManager.UIEventNotify(UIEventType.ShowPoints, score);
        GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.GetPoints, score);
    }

    /// <summary>
    /// 平时状态碰到了障碍
    /// </summary>
    /// <param name="item"></param>
    public void OnMeetTrap(ScenceInteractItem item)
    {
        // Without a player the collision is ignored.
        if (!pb)
        {
            return;
        }
        // While invincible, most obstacles are knocked off instead of hurting the player, but an
        // Abyss still kills.
        if (invincible)
        {
            if (item.InnerData.type == GameCommon.InteractItemType.Abyss)
            {
                pb.Dead(); 
            }
            else if (item.InnerData.type == GameCommon.InteractItemType.Spike)
            { 
                // Spike is the one knock-off in this chain that passes false to FlyOff.
                PathMoveControl.FlyOff(item.gameObject, false); 
            }
            else if (item.InnerData.type == GameCommon.InteractItemType.SmallMonster||item.InnerData.type == GameCommon.InteractItemType.BigMonster)
            {
                // Landing on top still counts as a stomp with its rewards; touching any other side
                // only knocks the monster away.
                if (item.touchSide == ScenceInteractItem.TouchSide.Up)
                {
                    OnTreadMonster(item);
                }
                else
                {
                    PathMoveControl.FlyOff(item.gameObject, true);
                }
            }
            else if (item.InnerData.type == GameCommon.InteractItemType.JumpMushroom)
            {
                // A mushroom still bounces the player up and posts BlockTanHuang, the same as in
                // the normal branch.
                EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position, (o) =>
                {
                    EffectAssetManager.DestroyEffect(o, 1.0f);
                });
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.BlockTanHuang);
                pb.SetState(PlayerBehaviour.StateUpFly);
                PathMoveControl.FlyOff(item.gameObject, true);
            }
            else
            {
                PathMoveControl.FlyOff(item.gameObject, true);
            }
        }
        else
        {
            // In the normal state, a monster touched from any side except the top kills the
            // player.
            if (item.InnerData.type == GameCommon.InteractItemType.SmallMonster|| item.InnerData.type == GameCommon.InteractItemType.BigMonster)
            {
                if (item.touchSide == ScenceInteractItem.TouchSide.Up)
                {
                    OnTreadMonster(item);
                }
                else
                {
                    pb.Dead();
                }
            }
            else if (item.InnerData.type == GameCommon.InteractItemType.PendulumBob ||
                item.InnerData.type == GameCommon.InteractItemType.BigFlower ||
                item.InnerData.type == GameCommon.InteractItemType.Spike ||
                item.InnerData.type == GameCommon.InteractItemType.Meteorolite)
            {
                // These four trap types post KillByMonsterTrap before death; types not listed
                // anywhere in this chain fall to the final else and kill without that event.
                GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.KillByMonsterTrap);
                pb.Dead();
            }
            else if (item.InnerData.type == GameCommon.InteractItemType.JumpMushroom)
            {

                // Hitting a mushroom from any side but Down bounces the player upward. From Down,
                // the player is forced to fall and the effect sits 0.3 higher. The mushroom is
                // knocked away either way.
                if (item.touchSide != ScenceInteractItem.TouchSide.Down)
                {
                    EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position, (o) =>
                    {
                        EffectAssetManager.DestroyEffect(o, 1.0f);
                    });
                    GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.BlockTanHuang);
                    pb.SetState(PlayerBehaviour.StateUpFly);
                }
                else
                {
                    EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position + Vector3.up * 0.3f, (o) =>
                    {
                        EffectAssetManager.DestroyEffect(o, 1.0f);
                    });
                    GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.BlockTanHuang);
                    pb.SetState(PlayerState.eFallForce);
                }
                PathMoveControl.FlyOff(item.gameObject, true);
            }
            else if (item.InnerData.type == GameCommon.InteractItemType.RandomTotem)
            {
              // A random totem spawns a random item at its position, driven by an added
              // RandomBlockControl. It then forces the player to fall and is knocked away.
              ScenceInteractItem randomItem =  ScenceInteractObjectManager.Instance.CreateRandomItem(item.gameObject.transform.position);
                randomItem.gameObject.AddComponent<RandomBlockControl>();
                EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position+Vector3.up*0.1f, (o) =>
                {
                    EffectAssetManager.DestroyEffect(o, 1.0f);
                });
                pb.SetState(PlayerState.eFallForce);
                PathMoveControl.FlyOff(item.gameObject, true);
            }
            else
            {
                pb.Dead();
            }
        }
    }

    /// <summary>
    /// 接触机关
    /// </summary>
    /// <param name="item"></param>
    public void OnTriggerSomething(ScenceInteractItem item)
    {
        // Triggers are ignored when there is no player or the player is already in eFly.
        if (!pb)
        {
            return;
        }
        if (pb.CurrentState == (long)PlayerState.eFly)
        {
            return;
        }
        if (item.InnerData.type == GameCommon.InteractItemType.Cannon)
        {
            // The effect object only arrives in the callback, so its rotation is copied from the
            // cannon there.
            EffectAssetManager.CreateEffect("organ_03_tanhuang_effect", pb.transform.position, (o) =>
            {
                o.transform.rotation = item.transform.rotation;
                EffectAssetManager.DestroyEffect(o, 1.0f);
            });
            // The cannon's animation is optional; a cannon without one still launches the player.
            Animation cannonAnim = Helper.GetComponentInChildren<Animation>(item.gameObject, false);
            if (cannonAnim)
            {
                cannonAnim.Play();
            }

            // With a move path, jumpTime is set before switching to JumpFly. The player then
            // follows the cannon's points, converted from the cannon's local space to world space,
            // at the simpleData speed or 22 when that is empty, and falls when the path ends.
            // Without a path the catapult state handles the launch.
            GameCommon.IIParam_Move param = item.InnerData.GetParam<GameCommon.IIParam_Move>();
            if (param != null)
            {
                (pb.GetState(PlayerBehaviour.StateJumpFly) as P_JumpFlyState).jumpTime = param.costTime;
                pb.SetState(PlayerBehaviour.StateJumpFly);
                var moveSpeed = 22f;
                var data = item.InnerData.simpleData;
                if (!string.IsNullOrEmpty(data))
                {
                    moveSpeed = float.Parse(data);
                }
                pb.gameObject.AddComponent<PathMoveControl>().MoveWorldBySpeed(moveSpeed, Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(param.points)), () =>
                 {
                     pb.SetState(PlayerState.eFall);
                 },false);
            }
            else
            {
                pb.SetState(PlayerBehaviour.StateCatapult);
            }

            AudioController.Instance.Play(GameCommon.SoundID.JumpHigh);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.Rope)
        {
            // A rope makes the player invincible. If it has a path, it moves the player along its
            // world-space points over costTime, and the rope is recycled right away.
            invincible = true;
            GameCommon.IIParam_Move param = item.InnerData.GetParam<GameCommon.IIParam_Move>();
            if (param != null)
            {
                pb.gameObject.AddComponent<TransformFlyControl>().MoveInWorldSpace(param.costTime, Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(param.points)), () =>
                {

                });
            }
            InteractAssetManager.Instance.RecycleItem(item);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.SpiderCocoon);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.ClimbingWall)
        {
            pb.gameObject.AddComponent<ClimbingWallControl>().Begin(item);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.Chain)
        {
            GameCommon.IIParam_Move param = item.InnerData.GetParam<GameCommon.IIParam_Move>();
            if (param != null)
            {
                // A ChainControl is only added when none exists, so touching another chain
                // mid-swing does not stack a second controller; the swing sound plays regardless.
                if (pb.gameObject.GetComponent<ChainControl>() == null)
                {
                    pb.gameObject.AddComponent<ChainControl>().Begin(Helper.ToWorldPoints(item.transform, Helper.ToUnityVector3List(param.points)), item.InnerData.simpleData);
                    
                }
            }
            AudioController.Instance.Play(GameCommon.SoundID.Swing);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.Transport)
        {
            // Transport is ignored while the player is in relay or ghost state.
            if (pb.RelayOrGhostState)
            {
                return;
            }
            item.GetComponent<TransportControl>().InitTransport();
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.IntoTravelMode);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.RelayRace)
        {
            // The relay item is recycled before the state check, so it is removed even when the
            // pickup is ignored.
            InteractAssetManager.Instance.RecycleItem(item);
            if (pb.RelayOrGhostState)
            {
                return;
            }
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.PassRelayRace);
            AudioController.Instance.Play(GameCommon.SoundID.RunningMan);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.SceneStartPoint)
        {
            // Entering a new scene segment swaps the follow camera's skybox to the segment's
            // material and picks background music by a substring of its resource name. It then
            // records the segment as the current scene root and broadcasts Enter_New_Scene with
            // the name.
            if (RuntimeGlobalValue.FollowCameraObj != null)
            {
                RuntimeGlobalValue.FollowCameraObj.GetComponent<Skybox>().material = item.sRoot.SkyMaterial;
            }
            if (item.sRoot.ResName.Contains("xihuadu"))
                AudioController.Instance.Play(GameCommon.SoundID.Background_Music, true);
            else if (item.sRoot.ResName.Contains("haibian"))
                AudioController.Instance.Play(GameCommon.SoundID.Background_Sea, true);
            else if (item.sRoot.ResName.Contains("shanlin"))
            {
                
            }

            SceneAssetManager.Instance.SceneRootNow = item.sRoot;
            GlobalEvent.Instance.Notify("Enter_New_Scene", item.sRoot.ResName);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.CameraAnimation)
        {
            // Assumes FollowCameraObj is set, since unlike the branch above there is no null
            // check.
            RuntimeGlobalValue.FollowCameraObj.AddComponent<CameraControl>().Begin(item);
        }
    }
    /// <summary>
    /// 拿到道具
    /// </summary>
    /// <param name="item"></param>
    public void OnGetItem(ScenceInteractItem item)
    {
        // Every item pickup shows the same effect for 1 second before its type is checked.
        EffectAssetManager.CreateEffect("paoku_eat_daoju_effect_01", item.transform.position, (o) =>
        {
            EffectAssetManager.DestroyEffect(o, 1.0f);
        });

        // Magnet and EnergyFind are separate ifs, and the Shield chain below is tested
        // independently of them; each item has one type, so only one branch acts.
        if (item.InnerData.type == GameCommon.InteractItemType.Magnet)
        {
            UIManager.UIEventNotify(UIEventType.ShowGameTip, "Magnet");

            pb.gameObject.AddComponent<MagnetControl>();
            InteractAssetManager.Instance.RecycleItem(item);
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.CollectMagneticProps);
        }

        if (item.InnerData.type == GameCommon.InteractItemType.EnergyFind)
        {
            pb.gameObject.AddComponent<EnergyDetectControl>();
            InteractAssetManager.Instance.RecycleItem(item);
        }

        if (item.InnerData.type == GameCommon.InteractItemType.Shield)
        {
            UIManager.UIEventNotify(UIEventType.ShowGameTip, "Shield");
            // A Shield picked up while a Shield-type ShieldControl is present extends it by 5
            // seconds rather than adding another component.
            if (pb.gameObject.GetComponent<ShieldControl>() != null &&
                pb.gameObject.GetComponent<ShieldControl>().ControlType == GameCommon.InteractItemType.Shield)
            {
                pb.gameObject.GetComponent<ShieldControl>().existTime += 5.0f;
            }
            else
            {
                pb.gameObject.AddComponent<ShieldControl>().ControlType = GameCommon.InteractItemType.Shield;
            }
            InteractAssetManager.Instance.RecycleItem(item);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.Invincible)
        {
            pb.gameObject.AddComponent<InvincibleControl>();
            GlobalEvent.NotifyTaskChanged(GameCommon.TaskData.eTaskConditionType.CollectUnbeatableProps);
            InteractAssetManager.Instance.RecycleItem(item);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.SpeedUp || item.InnerData.type == GameCommon.InteractItemType.SpeedAdvance)
        {
            InteractAssetManager.Instance.RecycleItem(item);
            // During high-speed travel, a speed item adds 12 to that state's speed and turns on
            // the turbo camera for 1 second. The timer undoes both, and the early return skips the
            // normal boost.
            if (pb.CurrentState == PlayerBehaviour.StateHighSpeedMove)
            {
                P_TravelTimeState state = pb.GetState(PlayerBehaviour.StateHighSpeedMove) as P_TravelTimeState;
                state.speed += 12.0f;
                RuntimeGlobalValue.FollowCamera.targetTurboMode = true;
                CustomerUpdateMono.Instance.SetTimer(1.0f, () =>
                {
                    state.speed -= 12.0f;
                    RuntimeGlobalValue.FollowCamera.targetTurboMode = false;
                });
                return;
            }
            // Outside that state the boost comes from simpleData, and zero means 4: "" or "0"
            // gives 4, while "6" gives 6.
            float addSpeed = string.IsNullOrEmpty(item.InnerData.simpleData) ? 0.0f : float.Parse(item.InnerData.simpleData);
            addSpeed = addSpeed == 0.0f ? 4.0f : addSpeed;
            pb.PawnContorl.MoveDefault(addSpeed);
            UIManager.UIEventNotify(UIEventType.ShowLogoEffect, "加速前进");
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.FullScreenCoin)
        {
            pb.gameObject.AddComponent<FullScreenCoinControl>();
            InteractAssetManager.Instance.RecycleItem(item);
        }
        else if (item.InnerData.type == GameCommon.InteractItemType.EnergyUp)
        {
            UIManager.UIEventNotify(UIEventType.ShowGameTip, "EnergyUp");
            pb.gameObject.AddComponent<EnergyUpControl>();
            InteractAssetManager.Instance.RecycleItem(item);
        }
    }

    /// <summary>
    /// Leaving a trigger has no effect in this class.
    /// </summary>
    public void OutTriggerSomething(ScenceInteractItem item)
    {

    }
}
