/*
 * Handles the local player's death. Enter stops the player and the camera, plays death feedback
 * and starts one of two coroutines. A death during the sprint start, or the first death with role
 * ID 101, goes through OnDeadRevive, which revives the player automatically. Every other death
 * goes through OnDead, which tries these in order: a pet that can revive, the ghost or relay item,
 * a paid revive, then gift offers, and it ends the run if nothing revived the player. Each revive
 * ends in OnRevive, which picks a ground point, and SetPlayerPos, which puts the player back to
 * running. The static buyRevive flag carries the result of UI callbacks back to the waiting
 * coroutine.
 */
using System;
using UnityEngine;
using System.Collections;
using GameCommon;
public class P_DeadState : P_BaseState
{
    /// <summary>
    /// After Enter exactly one of showGhost, showRelay, both and none is true. They record which
    /// item prompt OnDead may offer, based on the ghost and relay item counts.
    /// </summary>
    private bool showGhost;
    private bool showRelay;
    private bool both;
    private bool none;
    /// <summary>
    /// Where the player died. OnRevive raycasts around this point to find a revive spot and may set
    /// its x to 0.
    /// </summary>
    private Vector3 deadPos;
    /// <summary>
    /// Ground point chosen by OnRevive and read by SetPlayerPos.
    /// </summary>
    private Vector3 revivePos;
    /// <summary>
    /// Static, so it is shared by every P_DeadState instance. Dialog callbacks and UpdateCoin set
    /// it while OnDead polls the UI, and OnDead reads it once all dialogs are closed.
    /// </summary>
    private static bool buyRevive = false;

    public P_DeadState(long id)
        : base(id)
    {
    }

    /// <summary>
    /// The four count checks below cannot overlap and together cover every case. For example, a
    /// ghost count of 2 and a relay count of 0 sets only showGhost.
    /// </summary>
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);

        UIManager.UIEventNotify(UIEventType.StopCDProgress, null);
        JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "死亡数");

        //ghost appear only, two if judge in order
        if(SaveDataManager.GhostDrugProCount > 0 && SaveDataManager.RolerelayProCount <= 0)
        {
            showGhost = true;
            showRelay = false;
            none = false;
            both = false;
        }

        //relay appear only
        if(SaveDataManager.RolerelayProCount > 0 && SaveDataManager.GhostDrugProCount <=0)
        {
            showRelay = true;
            showGhost = false;
            none = false;
            both = false;
        }

        //all appear
        if (SaveDataManager.GhostDrugProCount > 0 && SaveDataManager.RolerelayProCount > 0)
        {
            both = true;
            none = false;
            showGhost = false;
            showRelay = false;
        }

        //all disappear
        if (SaveDataManager.GhostDrugProCount <= 0 && SaveDataManager.RolerelayProCount <= 0)
        {
            none = true;
            both = false;
            showGhost = false;
            showRelay = false;
        }

        //to clean ghost control
        if (owner.transform.gameObject.GetComponent<GhostControl>())
        {
            GhostControl ghost = owner.transform.gameObject.GetComponent<GhostControl>();
            UnityEngine.Object.Destroy(ghost);
        }

        //create dead effect
        EffectAssetManager.CreateEffect("juese_sw_effect",GameFlow.Instance.LocalPlayerObj.transform.position,(o)=>{EffectAssetManager.DestroyEffect(o, 0.5f);});

        RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
        owner.PawnContorl.Stop();
        owner.AnimStats.DeadAnimation();
        AudioController.Instance.Play(SoundID.Dead);
        // Captured now for OnDead's first effect; both coroutines read it again after their 1.5
        // second wait.
        deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;

        // A StartSprintControl on the player means death during the sprint start. The control is
        // removed and the player is revived for free, with no prompt.
        if(owner.transform.gameObject.GetComponent<StartSprintControl>() != null)
        {
            UnityEngine.Object.Destroy(owner.transform.gameObject.GetComponent<StartSprintControl>());
            owner.StartCoroutine(OnDeadRevive(owner));
        }
        else if (SaveDataManager.CurrentRoleID == 101
            && SaveDataManager.FitRobotRivive == 0)
        {
            none = true;
            both = false;
            showGhost = false;
            showRelay = false;

            SaveDataManager.FitRobotRivive = 1;
            owner.StartCoroutine(OnDeadRevive(owner));
        }
        else
        {
            owner.StartCoroutine(OnDead(owner));
        }
    }

    /// <summary>
    /// Automatic revive. It replays the death feedback, starts the UI cooldown progress and waits
    /// 1.5 seconds. Then it locks movement, takes the final death position and passes to OnRevive,
    /// with no item, pet or purchase involved.
    /// </summary>
    IEnumerator OnDeadRevive(UnitBehaviour owner)
    {
        EffectAssetManager.CreateEffect("juese_sw_effect", deadPos, (o) => { EffectAssetManager.DestroyEffect(o, 0.5f); });
        RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
        owner.PawnContorl.Stop();
        owner.AnimStats.DeadAnimation();
        AudioController.Instance.Play(SoundID.Dead);

        UIManager.UIEventNotify(UIEventType.StartCDProgress, null);

        yield return new WaitForSeconds(1.5f);

        owner.PawnContorl.enablePawnMove = false;
        deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;


        UnityEngine.Object.Destroy(owner.transform.gameObject.GetComponent<StartSprintControl>());
        AudioController.Instance.Play(SoundID.Revive);

        OnRevive(owner);
    }

     /// <summary>
     /// Death with revive chances, tried in order: a pet, the item Enter flagged, then a paid
     /// revive. An accepted item ends the coroutine with yield break; the other outcomes reach the
     /// shared ending below.
     /// </summary>
     IEnumerator OnDead(UnitBehaviour owner)
     {
         //create dead effect
         EffectAssetManager.CreateEffect("juese_sw_effect", deadPos, (o) => { EffectAssetManager.DestroyEffect(o, 0.5f); });

         RuntimeGlobalValue.FollowCamera.lookAtTarget = null;
         owner.PawnContorl.Stop();
         owner.AnimStats.DeadAnimation();
         AudioController.Instance.Play(SoundID.Dead);

         // Waits for the death animation. Movement is locked from here on, and deadPos is read
         // again so a revive uses the spot where the player came to rest.
         yield return new WaitForSeconds(1.5f);

         owner.PawnContorl.enablePawnMove = false;
         deadPos = GameFlow.Instance.LocalPlayerObj.transform.position;

         //to clean ghost control
         if (owner.transform.gameObject.GetComponent<GhostControl>())
         {
             UnityEngine.Object.Destroy(owner.transform.gameObject.GetComponent<GhostControl>());
         }

         //to judge if has paidPet
         foreach (PetBehaviour pet in owner.transform.gameObject.GetComponent<PlayerBehaviour>().FollowPets)
         {
             if (pet == null)
                 continue;

             if (pet.isCanRevive())
             {
                 GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.Revive, 1);

                 AudioController.Instance.Play(SoundID.Revive);
                 EffectAssetManager.CreateEffect("effect_fuhuo", owner.transform.position, (o) => { EffectAssetManager.DestroyEffect(o, 1f); });

                 yield return new WaitForSeconds(1f);
                 OnRevive(owner);
                 yield break;
             }
         }

        // Set from the ActionPro callbacks and read only after the dialog has closed.
        bool useGhost = false;
        bool useRelay = false;
//ghost appear only
        if (showGhost)
        {
            UI_ActionPro.ShowPro("actionGhost", (b) =>
                {
                    if (b == "ghost")
                        useGhost = true;
                });

            // Polls once per frame until UI_ActionPro closes, so the callback's choice is known
            // before it is checked.
            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_ActionPro") == true)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }

            // Choosing ghost uses up one ghost item and hands control to a GhostControl given the
            // death point. The coroutine then ends without calling OnRevive or ending the run.
            if (useGhost)
            {
                SaveDataManager.GhostDrugProCount--;
                SaveDataManager.UseGhostDrug++;
                GameFlow.Instance.LocalPlayerObj.AddComponent<GhostControl>().getDeadPos = deadPos;
                yield break;
            }

            // Declining the item only plays the no-revive sound and falls through to the paid
            // revive offer.
            AudioController.Instance.Play(SoundID.NoRevive);
        }

//relay appear only
        if (showRelay)
        {
            UI_ActionPro.ShowPro("actionRelay", (b) =>
                {
                    if (b == "relay")
                        useRelay = true;
                });

            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_ActionPro") == true)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }

            // The relay adds RelayControl to the GameFlow object, not to the player, and again
            // ends the coroutine without a revive or a run end here.
            if (useRelay)
            {
                GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.UseRelay, 1);
                SaveDataManager.RolerelayProCount--;
                GameFlow.Instance.gameObject.AddComponent<RelayControl>().getDeadPos = deadPos;
                yield break;
            }

            AudioController.Instance.Play(SoundID.NoRevive);
        }

        //both appear
        if(both)
        {
            // With both items the same dialog offers either one. Relay is checked before ghost,
            // and only the ghost path here also disables the main skill.
            UI_ActionPro.ShowPro("both", (b) =>
                {
                    if (b == "relay")
                        useRelay = true;
                    if (b == "ghost")
                        useGhost = true;
                });

            while (true)
            {
                if (UIManager.Instance.IsShowing("UI_ActionPro") == true)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }

            if (useRelay)
            {
                GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.UseRelay, 1);
                SaveDataManager.RolerelayProCount--;
                JavaCommunication.Instance.OnTDEvent("道具购买与使用","道具购买与使用","角色接力使用次数");
                GameFlow.Instance.gameObject.AddComponent<RelayControl>().getDeadPos = deadPos;
                yield break;
            }

            if (useGhost)
            {
                UIManager.UIEventNotify(UIEventType.DisableMainSkill, null);
                SaveDataManager.GhostDrugProCount--;
                SaveDataManager.UseGhostDrug++;
                JavaCommunication.Instance.OnTDEvent("道具购买与使用", "道具购买与使用", "幽灵药剂使用次数");
                GameFlow.Instance.LocalPlayerObj.AddComponent<GhostControl>().getDeadPos = deadPos;
                yield break;
            }

            AudioController.Instance.Play(SoundID.NoRevive);
        }


        
         // Cleared before the offer so a value left from an earlier death cannot count as a
         // purchase.
         buyRevive = false;
         //revive part
         if (SaveDataManager.GameArenaTag == 1)
         {
             if (SaveDataManager.FirstDead == 0)
             {
                 UI_TipFrame.ShowTip("提示", "是否花费0.1元购买复活?", delegate(bool bbb)
                 {
                     if (bbb == true)
                     {
                         JavaCommunication.Instance.Purchase(9, UpdateCoin);
                     }
                     else
                     {
                         UIManager.Instance.CloseUI("UI_TipFrame");
                     }
                 });
             }
             else
             {
                 // With 0 earlier revives the cost is 20, with 1 it is 40, with 2 it is 60. At 3
                 // or more no dialog opens, the wait loop below ends at once and the run ends.
                 if (SaveDataManager.ArenaReviveTimes < 3)
                 {
                     int reviveDiamondCount = 20;
                     if (SaveDataManager.ArenaReviveTimes == 1)
                         reviveDiamondCount = 40;
                     else if (SaveDataManager.ArenaReviveTimes == 2)
                         reviveDiamondCount = 60;

                     UI_TipFrame.ShowTip("提示", "是否花费”" + reviveDiamondCount + "凤凰石“购买复活?", delegate(bool b)
                     {
                         JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "反馈数");
                         if (b == true)
                         {
                             JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "使用钻石复活");
                             // With too few diamonds the buy prompt opens; if it reports success,
                             // the cost is taken there and the revive is granted.
                             if (SaveDataManager.DiamondCount >= reviveDiamondCount)
                             {
                                 SaveDataManager.DiamondCount -= reviveDiamondCount;
                                 SaveDataManager.ArenaReviveTimes++;
                                 buyRevive = true;
                                 UIManager.Instance.CloseUI("UI_TipFrame");
                             }
                             else
                             {
                                 UI_BuyPrompt.Show("Diamond",delegate(bool b3)
                                 {
                                     if (b3)
                                     {
                                         SaveDataManager.DiamondCount -= reviveDiamondCount;
                                         SaveDataManager.ArenaReviveTimes++;
                                         buyRevive = true;
                                         UIManager.Instance.CloseUI("UI_TipFrame");
                                     }
                                 });
                             }

                         }
                         else
                         {
                             UIManager.Instance.CloseUI("UI_TipFrame");
                         }
                     });

                 }
             }
         }
         else
         {
             if (SaveDataManager.FirstDead == 0)
             {
                 UI_TipFrame.ShowTip("提示", "是否花费0.1元购买复活?", delegate(bool bbb)
                 {
                     if (bbb == true)
                     {
                         JavaCommunication.Instance.Purchase(9, UpdateCoin);
                     }
                     else
                     {
                         UIManager.Instance.CloseUI("UI_TipFrame");
                     }
                 });
             }
             else
             {
                 UI_TipFrame.ShowTip("提示", "是否花费”20凤凰石“购买复活?", delegate(bool b)
                 {
                     JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "反馈数");
                     if (b == true)
                     {
                         JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "使用钻石复活");
                         if (SaveDataManager.DiamondCount >= 20)
                         {
                             SaveDataManager.DiamondCount -= 20;
                             buyRevive = true;
                             UIManager.Instance.CloseUI("UI_TipFrame");
                         }
                         else
                         {
                             UI_BuyPrompt.Show("Diamond", delegate(bool b3)
                             {
                                 if (b3)
                                 {
                                     SaveDataManager.DiamondCount -= 20;
                                     buyRevive = true;
                                     UIManager.Instance.CloseUI("UI_TipFrame");
                                 }

                             });
                         }

                     }
                     else
                     {
                         UIManager.Instance.CloseUI("UI_TipFrame");
                     }
                 });
             }
         }


         // Waits until the tip dialog and the standalone tip that a failed purchase opens are both
         // closed, so buyRevive holds its final value.
         while (true)
         {
             if (UIManager.Instance.IsShowing("UI_TipFrame") == true)
             {
                 yield return null;
             }
             else if (UIManager.Instance.IsShowing("UI_TipFrame_Alone") == true)
             {
                 yield return null;
             }
             else
             {
                 break;
             }
         }


         // With no revive bought, at most one gift offer is shown. It is chosen first by guide
         // task progress, then by gift purchase status. Guide task 111 at progress 2 shows
         // nothing.
         if (buyRevive == false)
         {
             Boolean needCloseUIGift = false;
             Debuger.Log("SaveDataManager.Guide_TaskProgress = " + SaveDataManager.Guide_TaskProgress + "SaveDataManager.FingerGuide_Task = " + SaveDataManager.FingerGuide_Task);
                 if (SaveDataManager.FingerGuide_Task == 111 && SaveDataManager.Guide_TaskProgress == 2) //指引任务一阶段死亡(指引时禁用任何界面)
                 {

                } 
                else if (SaveDataManager.FingerGuide_Task == 222 && SaveDataManager.Guide_TaskProgress == 4) //指引任务二阶段死亡 
                 {
                     // Moving the guide progress from 4 to 5 means this offer appears only once.
                     SaveDataManager.Guide_TaskProgress = 5;
                     needCloseUIGift = true;
                     JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "主线任务2-合体礼包反馈");

                     UI_Gift.Show("Fit", (bool bb) =>
                         {
                             if (bb == true)
                             {
                                 JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "主线任务2-合体礼包购买");
                             }
                         });
                 }
                 else if (SaveDataManager.Gift_SuperValue_Status == 0) //超值礼包
                 {
                     needCloseUIGift = true;
                     UI_Gift.Show("SuperValue", (bool bb) =>
                     {
                       
                     });
                 }
                 else
                 {
                     if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 1) //合体礼包
                     {
                         needCloseUIGift = true;
                         JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "合体礼包死亡推送次数");
                         UI_Gift.Show("Fit", (bool bbb) =>
                         {
                             JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "合体礼包死亡推送反馈");
                             if (bbb == true)
                             {
                                 JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "合体礼包死亡推送购买次数");
                             }
                         });

                     }
                     else if (SaveDataManager.Gift_Fit_Status == 1 && SaveDataManager.Gift_Super_Status == 0)
                     {
                         needCloseUIGift = true;
                         UI_Gift.Show("Super", null);
                     }
                     if (SaveDataManager.Gift_Fit_Status == 0 && SaveDataManager.Gift_Super_Status == 0)
                     {
                         needCloseUIGift = true;
                         // Range(0, 100) returns 0 to 99, so values below 50 show Fit and the rest
                         // show Super, each half the time.
                         if (UnityEngine.Random.Range(0, 100) < 50)
                         {
                             JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "合体礼包死亡推送次数");
                             UI_Gift.Show("Fit", (bool bbb) =>
                             {
                                 JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "合体礼包死亡推送反馈");
                                 if (bbb == true)
                                 {
                                     JavaCommunication.Instance.OnTDEvent("推送效果", "死亡推送", "合体礼包死亡推送购买次数");
                                 }
                             });
                        
                         }
                         else
                         {
                             UI_Gift.Show("Super",null);
                         }
                     }
                 }
             // Waits only when a gift dialog was opened.
             if (needCloseUIGift)
             {
                 while (true)
                 {
                     if (UIManager.Instance.IsShowing("UI_Gift") == true)
                     {
                         yield return null;
                     }
                     else
                     {
                         break;
                     }
                 }
             }
            
         }

         // A bought revive also restarts the UI cooldown progress and counts a Revive task before
         // OnRevive.
         if (buyRevive)
         {
             JavaCommunication.Instance.OnTDEvent("死亡应对", "死亡应对", "复活数");
             UIManager.UIEventNotify(UIEventType.StartCDProgress, null);
             GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.Revive, 1);

             AudioController.Instance.Play(SoundID.Revive);
             OnRevive(owner);
         }
         else
         {
             // No revive: flags the run-end state to show rewards and switches to it. Resetting
             // FitRobotRivive restores the free revive for role 101.
             AudioController.Instance.Play(SoundID.NoRevive);

             ((G_RunEndState)GameFlow.Instance.GetState((long)GameState.RunEnd)).showReward = true;
             GameFlow.Instance.SetState((long)GameState.RunEnd);
             SaveDataManager.FitRobotRivive = 0;
         }
    }

    /// <summary>
    /// Purchase callback. A result of 0 means success: it grants the revive and sets FirstDead, so
    /// later deaths get the diamond offer instead. It also closes the tip so OnDead's wait loop
    /// ends. Any other result opens the standalone failure tip, which that loop also waits on.
    /// </summary>
    public void UpdateCoin(int result)
     {
        if (result == 0)
        {
            buyRevive = true;
             SaveDataManager.FirstDead = 1;
            UIManager.Instance.CloseUI("UI_TipFrame");
        }
        else
        {
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败，请重新尝试 !", null);    
        }
     }
    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);        
       
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }

    /// <summary>
    /// Sets revivePos and starts SetPlayerPos exactly once. On the ground the death point is used
    /// as is. In the air it casts rays downward from 300 units above, stepping forward along z, and
    /// takes the first hit that is not on the scene-interact or local-player layer.
    /// </summary>
    private void OnRevive(UnitBehaviour owner)
    {

        if (owner.PawnContorl.isGrounded)
        {
            revivePos = deadPos;
            owner.StartCoroutine(SetPlayerPos(owner));
        }
        else
        {
            bool hasGroud = false;
            RaycastHit hit;
            for (int i = 0; i < 40; i++)
            {
                // i / 2 is integer division, so the 40 samples cover z offsets 0,0,1,1,...,19,19,
                // each tried twice.
                Vector3 pos = deadPos + new Vector3(0, 300, i / 2);

                if (Physics.Raycast(pos, Vector3.down, out hit, 10000))
                {
                    if (hit.transform.gameObject.layer == GlobalEnumDefine.LayerIdForScenceInteract || hit.transform.gameObject.layer == GlobalEnumDefine.LayerIdForLocalPlayer)
                    {
                        continue;
                    }
                    hasGroud = true;
                    revivePos = hit.point;
                    owner.StartCoroutine(SetPlayerPos(owner));
                    break;
                }
            }
            // Second pass: x is set to 0 in the stored deadPos, which stays changed, and 160
            // samples reach z offsets up to 79.
            if (hasGroud) return;
            deadPos = new Vector3(0, deadPos.y, deadPos.z);
            for (int i = 0; i < 160; i++)
            {
                Vector3 pos = deadPos + new Vector3(0, 300, i / 2);

                if (Physics.Raycast(pos, Vector3.down, out hit, 10000))
                {
                    if (hit.transform.gameObject.layer == GlobalEnumDefine.LayerIdForScenceInteract || hit.transform.gameObject.layer == GlobalEnumDefine.LayerIdForLocalPlayer)
                    {
                        continue;
                    }
                    hasGroud = true;
                    revivePos = hit.point;
                    owner.StartCoroutine(SetPlayerPos(owner));
                    break;
                }
            }
            // No ground found: revive at the death point, moved to x 0, and fall from there.
            if (!hasGroud)
            {
                revivePos = deadPos;
                owner.StartCoroutine(SetPlayerPos(owner));
            }
        }
    }

    /// <summary>
    /// Revive sequence over 2.5 seconds. The camera first follows a temporary object at revivePos.
    /// After 1 second the player is moved there, and after another 1.5 seconds the camera returns
    /// to the player. Movement is then unlocked with fallSpeed 0, an InvincibleControl is added and
    /// the state becomes run.
    /// </summary>
    IEnumerator SetPlayerPos(UnitBehaviour owner)
    {
        owner.PawnContorl.SetRotation(0, false);

        // Temporary camera target, destroyed after the second wait.
        GameObject reviveTrs = new GameObject();
        reviveTrs.transform.position = revivePos;
        reviveTrs.AddComponent<CharacterController>();
        FollowCameraBase.SetCamera_Normal(reviveTrs.transform);
        ((FollowCamera_Normal)RuntimeGlobalValue.FollowCamera).ForceSmoothY = true;
        // The model and magnet are reset before the player reappears.
        cleanControl(owner);

        EffectAssetManager.CreateEffect("effect_fuhuo", revivePos, (o) => { EffectAssetManager.DestroyEffect(o, 3.3f); });

        yield return new WaitForSeconds(1f);

        owner.transform.position = revivePos;
        owner.gameObject.AddComponent<FullScreenCoinControl>();

        yield return new WaitForSeconds(1.5f);

        UnityEngine.Object.Destroy(reviveTrs);
        ((FollowCamera_Normal)RuntimeGlobalValue.FollowCamera).ForceSmoothY = false;

        FollowCameraBase.SetCamera_Normal(owner.transform);


        owner.PawnContorl.enablePawnMove = true;
        owner.PawnContorl.fallSpeed = 0f;

        owner.gameObject.AddComponent<InvincibleControl>();
        owner.SetState((long)PlayerState.eRun);
    }

    /// <summary>
    /// Returns the player to its normal model. It uses the relay role ID when that is non-zero,
    /// otherwise the current role. For role IDs below 100 with LocalPlayerStatus 1, it removes
    /// RabbitControl if present, plus the transform component matching roles 1 to 3. It then sets
    /// the status to Normal and reloads the role model. MagnetControl is removed in every case.
    /// owner must be a PlayerBehaviour or the cast throws InvalidCastException.
    /// </summary>
    public void cleanControl(UnitBehaviour owner)
    {
        int role = 0;
        if (SaveDataManager.RelayRoleID != 0)
        {
            role = SaveDataManager.RelayRoleID;
        }
        else
        {
            role = SaveDataManager.CurrentRoleID;
        }

        PlayerBehaviour player = (PlayerBehaviour)owner;

        if (role < 100 && GameFlow.Instance.LocalPlayerStatus == 1)
        {
            if (player.GetComponent<RabbitControl>() != null)//out relay state
            {
                UnityEngine.Object.Destroy(player.GetComponent<RabbitControl>());

                if (role == 1)
                {
                    UnityEngine.Object.Destroy(player.gameObject.GetComponent<TransformCarrotControl>());
                }
                else if (role == 2)
                {
                    UnityEngine.Object.Destroy(player.gameObject.GetComponent<TransformSwordControl>());
                }
                else if (role == 3)
                {
                    UnityEngine.Object.Destroy(player.gameObject.GetComponent<TransformPowerControl>());
                }
            }
            
            
            GameFlow.Instance.LocalPlayerStatus = (int)PlayerModelStatus.Normal;
            string modePath = RoleAssetmanager.Instance.GetRoleModel(role);
            player.ChangePlayerModel(modePath);
        }

        if (player.GetComponent<MagnetControl>() != null)
        {
            UnityEngine.Object.Destroy(player.GetComponent<MagnetControl>());
        }
    }
}
