/*
 * Game-flow states for a scripted tutorial run, an empty level mode, a bonus reward run and the
 * end of a run, each driven through Enter, Run and Exit by GameFlow. G_GuideMode picks one story
 * coroutine from the saved GuideProgress value and streams track sections in Run, using the
 * endless mode's distance counters. The stories talk to UI screens and helper components through
 * SaveDataManager flags: they clear a flag to 0, show a screen or add a component, then poll the
 * flag each frame until it changes. Most stories clear GuideProgress and then hand over either to
 * EndlessMode or, through RunEnd, to Wait. G_RewardMode moves the player high above the track,
 * streams reward scenery and returns to EndlessMode after covering rewardDistance. G_RunEndState
 * saves task progress, shows a result screen or goes straight to Wait, and on exit tears down the
 * player, pets, camera and scenery.
 */
using System;
using System.Collections;
using UnityEngine;

using GameCommon;

public class G_GuideMode : G_BaseMode
{
    /// <summary>
    /// Gates section loading in Run. It is cleared before a load starts and set again by the
    /// OnSceneReady callback, so only one load is pending at a time.
    /// </summary>
    bool checking;

    float lastOverrun;

    /// <summary>
    /// Counts the sections loaded so far. Run maps it onto scene ids 31 to 40 in a repeating cycle.
    /// </summary>
    int nextSection;

    bool isConversationStart;

    /// <summary>
    /// Holds the item created in story 2, which KeyMoveControl then moves.
    /// </summary>
    ScenceInteractItem key;

    public G_GuideMode(long id) : base(id) { }

    /// <summary>
    /// Runs after base.Reset so these values replace the base defaults: the guide starts at z 22
    /// with no distance covered.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        startPos = new Vector3(0, 0, 22);
        overrunDistance = 0;
        UI_ActionPro.ClearUserCount();
    }

    /// <summary>
    /// Caches pb only when a local player object exists. Stories 1 to 8 dereference pb, so they
    /// need this to have been set.
    /// </summary>
    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
        if (owner.LocalPlayerObj)
        {
            pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        }
        UIManager.UIEventNotify(UIEventType.ShowPauseBtn, 0);
        // Turns on the section streaming done in Run.
        checking = true;
        Debug.Log("SaveDataManager.GuideProgress == :" + SaveDataManager.GuideProgress);
        // Values 1 to 9, 101 and 102 each start one story coroutine on the owner. Any other value
        // starts no story, and the mode only streams sections.
        if (SaveDataManager.GuideProgress == 1)
        {
            JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "开始新手引导");
            owner.StartCoroutine(OnStory01(owner));
        }
        else if (SaveDataManager.GuideProgress == 2)
        {
            owner.StartCoroutine(OnStory02(owner));
        }
        else if (SaveDataManager.GuideProgress == 3)
        {
            owner.StartCoroutine(OnStory03(owner));
        }
        else if (SaveDataManager.GuideProgress == 4)
        {
            owner.StartCoroutine(OnStory04(owner));
        }
        else if (SaveDataManager.GuideProgress == 5)
        {
            owner.StartCoroutine(OnStory05(owner));
        }
        else if (SaveDataManager.GuideProgress == 6)
        {
            owner.StartCoroutine(OnStory06(owner));
        }
        else if (SaveDataManager.GuideProgress == 7)
        {
            owner.StartCoroutine(OnStory07(owner));
        }
        else if (SaveDataManager.GuideProgress == 8)
        {
            owner.StartCoroutine(OnStory08(owner));
        }
        else if (SaveDataManager.GuideProgress == 9)
        {
            owner.StartCoroutine(OnStory09(owner));
        }
        else if (SaveDataManager.GuideProgress == 101)
        {
            owner.StartCoroutine(OnStory101(owner));
        }
        else if (SaveDataManager.GuideProgress == 102)
        {
            owner.StartCoroutine(OnStory102(owner));
        }

    }

    /// <summary>
    /// Teaches jump, double jump, slide and skill in order. Each step shows the finger hint and
    /// sets timeScale to 0, then polls each frame until the expected player state or flag appears.
    /// It then restores time and moves to the next step.
    /// </summary>
    IEnumerator OnStory01(GameFlow owner)
    {
    // Input and the skill button stay off during the 2 second run-in, so nothing can happen before
    // the first prompt.
    EasyTouch.SetEnabled(false);
    pb.GuideMode = true;
    UI_Main um = UIManager.Instance.GetUI("UI_Main") as UI_Main;
    um._skillBtnEnable = false;
    pb.SetState(PlayerState.eRun);
    yield return new WaitForSeconds(2);
    EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Jump1");
        // Setting timeScale to 0 freezes the game while the hint waits. The poll loop below still
        // advances because yield return null resumes every frame whatever the time scale.
        Time.timeScale = 0f;
        // Ends only once the player reaches eJump_1. Input was enabled just before, so the tap can
        // come through.
        while (pb.CurrentState != (long)PlayerState.eJump_1)
            yield return null;
        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "完成新手引导—跳");
        EasyTouch.SetEnabled(false);
        UIManager.Instance.CloseUI("UI_Guide_Finger", false);
        UIManager.Instance.DestoryUI("UI_Guide_Finger");
        SaveDataManager.FingerGuide_Jump1Status = 1;
        // Time must be restored before the WaitForSeconds below. That wait counts scaled time and
        // would never end at scale 0.
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1.3f);
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Jump2_1");
        EasyTouch.SetEnabled(true);
        Time.timeScale = 0f;
        while (pb.CurrentState != (long)PlayerState.eJump_1)
            yield return null;
        EasyTouch.SetEnabled(false);
        UIManager.Instance.CloseUI("UI_Guide_Finger", false);
        SaveDataManager.FingerGuide_Jump2Status = 1;
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Jump2_2");
        EasyTouch.SetEnabled(true);
        Time.timeScale = 0f;
        while (pb.CurrentState != (long)PlayerState.eJump_2)
            yield return null;
        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "完成新手引导-二段跳");
        EasyTouch.SetEnabled(false);
        UIManager.Instance.CloseUI("UI_Guide_Finger", false);
        SaveDataManager.FingerGuide_Jump2Status = 2;
        Time.timeScale = 1f;
        yield return new WaitForSeconds(1.5f);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Slide");
        Time.timeScale = 0f;
        while (pb.CurrentState != (long)PlayerState.eSlide)
            yield return null;
        // One extra frame passes after the slide is detected before the prompt closes.
        yield return null;
        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "完成新手引导-下铲");
        UIManager.Instance.CloseUI("UI_Guide_Finger", false);
        SaveDataManager.FingerGuide_SlideStatus = 1;
        Time.timeScale = 1f;
        EasyTouch.SetEnabled(false);
        yield return new WaitForSeconds(1.5f);
        // Puts the player back into eRun if the slide or another state is still active, so the
        // skill prompt starts from running.
        if (pb.CurrentState != (long)PlayerState.eRun)
        {
            pb.SetState(PlayerState.eRun);
        }
        um._skillBtnEnable = true;
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Skill");
        Time.timeScale = 0f;
        // This step waits on a flag set outside this code when the skill button is clicked, not on
        // a player state.
        while (SaveDataManager.FingerGuide_SkillClickStatus != 1)
            yield return null;
        yield return null;
        // After the tips are cleared, the two waits add up to 10 seconds of scaled time before the
        // guide ends.
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "CleanTips");
        Time.timeScale = 1f;
        EasyTouch.SetEnabled(true);
        yield return new WaitForSeconds(6);
        UIManager.UIEventNotify(UIEventType.UIGuideFinger, "TipsBig");
        yield return new WaitForSeconds(4);
        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "完成新手引导-变身");
        UIManager.Instance.CloseUI("UI_Guide_Finger", true);
        // A GuideProgress of 0 means no story runs the next time the guide mode is entered.
        SaveDataManager.GuideProgress = 0;
        SaveDataManager.Guide_TouchFinish = -1;
        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "完成游戏");
        // Passing through RunEnd runs G_RunEndState's task saving and teardown before the menu and
        // the Wait state.
        GameFlow.Instance.SetState((int)GameState.RunEnd);
        UIManager.Instance.CloseUI("UI_Main", false);
        UIManager.Instance.ShowUI("UI_Menu");
        GameFlow.Instance.GetLogDate();
        JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "登录奖励反馈");
        GameFlow.Instance.SetState((int)GameState.Wait);
    }

    /// <summary>
    /// Walks the player in and stops, spawns the NPC, then plays conversation 2-1. It waits for the
    /// key item to finish its move, plays 2-2 and gives the player pet 1. After a click it resumes
    /// the run and hands over to endless mode 10 seconds later.
    /// </summary>
    IEnumerator OnStory02(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        GameObject npc = PlayerAssetManager.CreatRole("NPC_jingling", 16);
        npc.transform.position = new Vector3(-0.75f, -0.08f, 19.45f);
        npc.transform.rotation = Quaternion.Euler(new Vector3(0f, 80f, 0f));

        pb.SetState(PlayerState.eRun);
        // The player runs at speed 1 for 2 seconds, then speed 0 and eStand hold them in place for
        // the conversation.
        pb.PawnContorl.moveSpeed = 1.0f;
        yield return new WaitForSeconds(2);
        pb.PawnContorl.moveSpeed = 0f;
        pb.SetState(PlayerState.eStand);
        // ShowConversation picks the script. ConversationFinished is cleared before the screen
        // opens, so the poll below waits for this conversation and not a value left by an earlier
        // one.
        SaveDataManager.ShowConversation = "2-1";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        Vector3 keyStartPos = pb.transform.position + Vector3.up * 0.5f;
        key = ScenceInteractObjectManager.Instance.CreatItem(InteractItemType.None, keyStartPos);
        key.gameObject.AddComponent<KeyMoveControl>();
        // KeyMoveFinish is not cleared here, so this wait holds only if it is still 0 when the key
        // is created.
        while (SaveDataManager.KeyMoveFinish == 0)
        {
            yield return null;
        }
        SaveDataManager.ShowConversation = "2-2";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        // Writes into slot 0 of FollowPets, which must already be an array with at least one slot.
        pb.FollowPets[0] = owner.CreatePetByID(1).GetComponent<PetBehaviour>();
        pb.FollowPets[0].SetFollow(pb, new Vector3(0f, 0.3f, -0.5f), 45f);
        // GetMouseButtonDown is true only in the frame the button goes down, so this waits for a
        // new press after the pet appears.
        while (!Input.GetMouseButtonDown(0))
            yield return null;
        UIManager.Instance.CloseUI("UI_Guide_Conversation", false);
        UIManager.Instance.DestoryUI("UI_Guide_Conversation");
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        yield return new WaitForSeconds(10);
        // Endless mode is given the player's current position as its start, so the run continues
        // from where the story left the player.
        SaveDataManager.GuideProgress = 0;
        (GameFlow.Instance.GetState((int)GameState.EndlessMode) as G_EndlessMode).StartPosition = pb.transform.position;
        owner.SetState((int)GameState.EndlessMode);
    }

    /// <summary>
    /// Plays conversation 3 after the standard walk-in. It shows the quest-start effect and reports
    /// one step of main-task progress, then switches straight to endless mode with no delay.
    /// </summary>
    IEnumerator OnStory03(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        pb.SetState(PlayerState.eRun);
        pb.PawnContorl.moveSpeed = 1.0f;
        yield return new WaitForSeconds(2);
        pb.PawnContorl.moveSpeed = 0f;
        pb.SetState(PlayerState.eStand);
        SaveDataManager.ShowConversation = "3";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }

        UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        UIManager.UIEventNotify(UIEventType.ShowLogoEffect, "quest-start");
        SaveDataManager.GuideProgress = 0;
        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.MainTask, 1);
        (GameFlow.Instance.GetState((int)GameState.EndlessMode) as G_EndlessMode).StartPosition = pb.transform.position;
        owner.SetState((int)GameState.EndlessMode);
    }

    /// <summary>
    /// Spawns the role 4 model at z 20.5 and moves it forward. It plays 4-1, runs the purify
    /// component, plays 4-2 and moves the model back. A click then returns control to the player,
    /// and endless mode follows 10 seconds later.
    /// </summary>
    IEnumerator OnStory04(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        pb.SetState(PlayerState.eRun);
        pb.PawnContorl.moveSpeed = 1.0f;
        yield return new WaitForSeconds(2);
        pb.PawnContorl.moveSpeed = 0f;
        pb.SetState(PlayerState.eStand);
        string tigerModel = RoleAssetmanager.Instance.GetRoleModel(4);
        GameObject tiger = PlayerAssetManager.CreatePlayer(tigerModel, 9);
        tiger.transform.position = new Vector3(0f, 0.036f, 20.5f);
        tiger.transform.rotation = new Quaternion(0f, -180f, 0, 1);
        tiger.AddComponent<PlayerAnimationController>();
        // TigerMoveType is set before each TigerMoveControl is added. Type 0 goes with the
        // forward-finish flag and type 1 with the back-finish flag that the story then polls.
        SaveDataManager.TigerMoveType = 0;
        SaveDataManager.TigerMoveForwardFinish = 0;
        tiger.AddComponent<TigerMoveControl>();
        while (SaveDataManager.TigerMoveForwardFinish == 0)
        {
            yield return null;
        }

        SaveDataManager.ShowConversation = "4-1";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        SaveDataManager.TigerPurifyFinish = 0;
        tiger.AddComponent<TigerPurifyControl>();
        while (SaveDataManager.TigerPurifyFinish == 0)
        {
            yield return null;
        }
        SaveDataManager.ShowConversation = "4-2";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        SaveDataManager.TigerMoveType = 1;
        SaveDataManager.TigerMoveBackFinish = 0;
        // A second TigerMoveControl is added to the same object. The first is not removed here.
        tiger.AddComponent<TigerMoveControl>();
        while (SaveDataManager.TigerMoveBackFinish == 0)
        {
            yield return null;
        }
        // Once the model has moved back, a fresh click closes the conversation and resumes the
        // run.
        while (!Input.GetMouseButtonDown(0))
            yield return null;
        UIManager.Instance.CloseUI("UI_Guide_Conversation", false);
        UIManager.Instance.DestoryUI("UI_Guide_Conversation");
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        yield return new WaitForSeconds(10);
        SaveDataManager.GuideProgress = 0;
        (GameFlow.Instance.GetState((int)GameState.EndlessMode) as G_EndlessMode).StartPosition = pb.transform.position;
        owner.SetState((int)GameState.EndlessMode);
    }

    /// <summary>
    /// Follows story 4's pattern with the role 3 model and no purify step. It moves the model
    /// forward, plays conversation 5, moves it back and plays conversation 4-2 again before the
    /// click and the hand-off.
    /// </summary>
    IEnumerator OnStory05(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        pb.SetState(PlayerState.eRun);
        pb.PawnContorl.moveSpeed = 1.0f;
        yield return new WaitForSeconds(2);
        pb.PawnContorl.moveSpeed = 0f;
        pb.SetState(PlayerState.eStand);
        string catGirlModel = RoleAssetmanager.Instance.GetRoleModel(3);
        GameObject catGirl = PlayerAssetManager.CreatePlayer(catGirlModel, 9);
        catGirl.transform.position = new Vector3(0f, 0.036f, 20.5f);
        catGirl.transform.rotation = new Quaternion(0f, -180f, 0, 1);
        catGirl.AddComponent<PlayerAnimationController>();
        SaveDataManager.TigerMoveType = 0;
        SaveDataManager.TigerMoveForwardFinish = 0;
        catGirl.AddComponent<TigerMoveControl>();
        while (SaveDataManager.TigerMoveForwardFinish == 0)
        {
            yield return null;
        }

        SaveDataManager.ShowConversation = "5";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        SaveDataManager.TigerMoveType = 1;
        SaveDataManager.TigerMoveBackFinish = 0;
        catGirl.AddComponent<TigerMoveControl>();
        while (SaveDataManager.TigerMoveBackFinish == 0)
        {
            yield return null;
        }
        SaveDataManager.ShowConversation = "4-2";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        while (!Input.GetMouseButtonDown(0))
            yield return null;
        UIManager.Instance.CloseUI("UI_Guide_Conversation", false);
        UIManager.Instance.DestoryUI("UI_Guide_Conversation");
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        yield return new WaitForSeconds(10);
        SaveDataManager.GuideProgress = 0;
        (GameFlow.Instance.GetState((int)GameState.EndlessMode) as G_EndlessMode).StartPosition = pb.transform.position;
        owner.SetState((int)GameState.EndlessMode);
    }

    /// <summary>
    /// Places the role 3 model at z 19.45 before the walk-in, plays conversation 6 and moves the
    /// model back. One second later it reports main-task progress and ends the run through RunEnd
    /// to the menu, not to endless mode.
    /// </summary>
    IEnumerator OnStory06(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        string catGirlModel = RoleAssetmanager.Instance.GetRoleModel(3);
        GameObject catGirl = PlayerAssetManager.CreatePlayer(catGirlModel, 9);
        catGirl.transform.position = new Vector3(0f, 0.036f, 19.45f);
        catGirl.transform.rotation = new Quaternion(0f, -180f, 0, 1);
        catGirl.AddComponent<PlayerAnimationController>();
        pb.SetState(PlayerState.eRun);
        pb.PawnContorl.moveSpeed = 1.0f;
        yield return new WaitForSeconds(2);
        pb.PawnContorl.moveSpeed = 0f;
        pb.SetState(PlayerState.eStand);
        SaveDataManager.ShowConversation = "6";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        SaveDataManager.TigerMoveType = 1;
        SaveDataManager.TigerMoveBackFinish = 0;
        catGirl.AddComponent<TigerMoveControl>();
        while (SaveDataManager.TigerMoveBackFinish == 0)
        {
            yield return null;
        }

        UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        yield return new WaitForSeconds(1f);
        SaveDataManager.GuideProgress = 0;
        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.MainTask, 1);
        GameFlow.Instance.SetState((int)GameState.RunEnd);
        UIManager.Instance.CloseUI("UI_Main", false);
        UIManager.Instance.ShowUI("UI_Menu");
        GameFlow.Instance.SetState((int)GameState.Wait);
    }

    /// <summary>
    /// Places the mount model 2 at z 20.5 and role model 2 at z 22.5, plays conversation 7, waits 1
    /// second and destroys both. It then switches to endless mode without setting StartPosition, so
    /// endless mode keeps whatever start it already holds.
    /// </summary>
    IEnumerator OnStory07(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        pb.SetState(PlayerState.eRun);
        pb.PawnContorl.moveSpeed = 1.0f;
        yield return new WaitForSeconds(2);
        pb.PawnContorl.moveSpeed = 0f;
        pb.SetState(PlayerState.eStand);
        string bigDragonModel = MountAssetManager.Instance.GetMountModel(2);
        GameObject dragon = MountAssetManager.CreateMount(bigDragonModel, 16);
        dragon.transform.rotation = new Quaternion(0f, -180f, 0, 1);
        dragon.transform.position = new Vector3(0f, 0.036f, 20.5f);
        string joeModel = RoleAssetmanager.Instance.GetRoleModel(2);
        GameObject joe = PlayerAssetManager.CreatePlayer(joeModel, 9);
        joe.transform.rotation = new Quaternion(0f, -180f, 0, 1);
        joe.transform.position = new Vector3(0f, 0.036f, 22.5f);

        SaveDataManager.ShowConversation = "7";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        UnityEngine.Object.Destroy(dragon);
        UnityEngine.Object.Destroy(joe);
        SaveDataManager.GuideProgress = 0;
        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.MainTask, 1);
        owner.SetState((int)GameState.EndlessMode);
    }

    /// <summary>
    /// Skips the walk-in: the player is stopped at once, role model 2 stands at z 17.5 for
    /// conversation 8 and is destroyed 1 second after it ends. Endless mode then starts from the
    /// player's position.
    /// </summary>
    IEnumerator OnStory08(GameFlow owner)
    {
        EasyTouch.SetEnabled(false);
        pb.SetState(PlayerState.eStand);
        pb.PawnContorl.moveSpeed = 0f;
        string joeModel = RoleAssetmanager.Instance.GetRoleModel(2);
        GameObject joe = PlayerAssetManager.CreatePlayer(joeModel, 9);
        joe.transform.rotation = new Quaternion(0f, -180f, 0, 1);
        joe.transform.position = new Vector3(0f, 0.036f, 17.5f);
        SaveDataManager.ShowConversation = "8";
        SaveDataManager.ConversationFinished = 0;
        UIManager.Instance.ShowUI("UI_Guide_Conversation");
        while (SaveDataManager.ConversationFinished == 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        UnityEngine.Object.Destroy(joe);
        UIManager.Instance.CloseUI("UI_Guide_Conversation", true);
        pb.SetState(PlayerState.eRun);
        EasyTouch.SetEnabled(true);
        UIManager.Instance.ShowUI("UI_Main");
        SaveDataManager.GuideProgress = 0;
        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.MainTask, 1);
        (GameFlow.Instance.GetState((int)GameState.EndlessMode) as G_EndlessMode).StartPosition = pb.transform.position;
        owner.SetState((int)GameState.EndlessMode);
    }

    /// <summary>
    /// Marks the jump and slide prompts done, then walks the task guide through FingerGuide_Task 1,
    /// 2 and 3. The value is 1 until the task panel opens, 2 while the panel is showing, and 3 once
    /// it closes.
    /// </summary>
    IEnumerator OnStory09(GameFlow owner)
    {

        //指示按钮的状态要设置一下 最好设置为完成
        SaveDataManager.FingerGuide_Jump1Status = 1;
        SaveDataManager.FingerGuide_Jump2Status = 2;
        SaveDataManager.FingerGuide_SlideStatus = 1;

        SaveDataManager.FingerGuide_Task = 1;
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        while (!UIManager.Instance.IsShowing("UI_TaskAndAchieve"))
        {
            yield return null;
        }
        SaveDataManager.FingerGuide_Task = 2;
        // The finger UI is closed and shown again one frame later with FingerGuide_Task at 2.
        UIManager.Instance.CloseUI("UI_Guide_Finger", false);
        yield return null;
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        while (UIManager.Instance.IsShowing("UI_TaskAndAchieve"))
        {
            yield return null;
        }
        SaveDataManager.FingerGuide_Task = 3;
        UIManager.Instance.CloseUI("UI_Guide_Finger", true);
    }

    /// <summary>
    /// Sets every finger status and the task status to 101 and shows the finger UI. GuideProgress
    /// and the game state are left unchanged.
    /// </summary>
    IEnumerator OnStory101(GameFlow owner)
    {
        SaveDataManager.FingerGuide_Jump1Status = 101;
        SaveDataManager.FingerGuide_SlideStatus= 101;
        SaveDataManager.FingerGuide_Jump2Status = 101;
        SaveDataManager.FingerGuide_Task = 101;
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        yield return null;
    }

    /// <summary>
    /// Saves the current role in LastRoleID, switches to role 101 with clothes 0 and previews it in
    /// the menu. It then sets FingerGuide_Task to 102 and shows the finger UI. G_RunEndState
    /// restores LastRoleID when FingerGuide_Task is 222.
    /// </summary>
    IEnumerator OnStory102(GameFlow owner)
    {
        SaveDataManager.LastRoleID = SaveDataManager.CurrentRoleID;
        SaveDataManager.CurrentRoleID = 101;
        SaveDataManager.RoleClothers = 0;
        UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
        DataFileManager.Instance.GetData<RoleData>("Role");
        UIManager.Instance.ShowUI("UI_Menu");
        SaveDataManager.FingerGuide_Task = 102;
        UIManager.Instance.ShowUI("UI_Guide_Finger");
        yield return null;
    }

    //引导中继续加载场景，距离沿用无尽模式的
    public override void Run(GameFlow owner)
    {
        base.Run(owner);
        // The check uses the endless mode's counters, not this mode's. For example, with total 300
        // and overrun 245 the gap is 55, which is under 60, so the next section loads.
        G_BaseMode endless = owner.GetState((long)GameState.EndlessMode) as G_BaseMode;
        if (checking && Mathf.Abs(endless.overrunDistance - endless.totalDistance) < 60)
        {
            checking = false;
            // Assigning with = replaces any OnSceneReady handler set earlier. The callback adds
            // the new section's length to the endless total and re-enables checking.
            SceneAssetManager.Instance.OnSceneReady = (root) =>
            {
                endless.totalDistance += root.Length;
                checking = true;
            };
            // Operator precedence makes this 31 + (nextSection % 10) before the increment. For
            // example, a counter of 12 loads scene 33 and becomes 13.
            SceneAssetManager.Instance.LoadSceneNext(31 + nextSection++ % 10);
        }
    }

    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);
    }
}

/// <summary>
/// Adds nothing to G_BaseMode: each override only calls the base method.
/// </summary>
public class G_LevelMode : G_BaseMode
{
    public G_LevelMode(long id):base(id) { }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
    }

    public override void Run(GameFlow owner)
    {
        base.Run(owner);
    }

    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);
    }
}

public class G_RewardMode : G_BaseMode
{
    /// <summary>
    /// The unsuffixed model name, kept so Exit can switch back from the _robot model.
    /// </summary>
    string playerModel;

    /// <summary>
    /// Set after the first loaded scene, so only that scene's root is lifted to y 2000.
    /// </summary>
    bool posOk;

    /// <summary>
    /// Enabled by the scene callback once totalDistance exceeds 100, and cleared while a load is
    /// pending.
    /// </summary>
    bool checking;

    /// <summary>
    /// Run leaves for endless mode once overrunDistance passes this value.
    /// </summary>
    public float rewardDistance = 120f;

    public G_RewardMode(long id) : base(id) { }

    public override void Reset()
    {
        base.Reset();
        // The start height of 2000 matches the height the first scene root is moved to in the
        // OnSceneReady handler.
        startPos = Vector3.up * 2000;
        posOk = false;
        checking = false;
        totalDistance = 0f;
    }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
        UIManager.Instance.ShowUI("UI_SplashScreen", true);
        UIManager.Instance.CloseUI("UI_Main", false);
        // Reset is called again after base.Enter so the reward counters and flags start fresh on
        // every entry.
        Reset();
        pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        playerModel = RoleAssetmanager.Instance.GetRoleModel(SaveDataManager.CurrentRoleID);
        pb.ChangePlayerModel(playerModel + "_robot");
        pb.PawnContorl.Freeze();
        RewardMode_Shot.Instance.Shotpos = pb.transform;
        // Runs for each loaded reward scene. For example, sections of 60 and then 50 give totals
        // of 60, which leaves checking off, and 110, which turns it on.
        SceneAssetManager.Instance.OnSceneReady = (root) =>
        {
            totalDistance += root.Length;
            if (totalDistance > 100)
            {
                checking = true;
            }
            if (!posOk)
            {
                posOk = true;
                root.transform.position = Vector3.up * 2000;
            }
        };
        // OnBegin runs only after the scene group has loaded, and the splash screen covers the
        // load until then.
        SceneAssetManager.Instance.LoadSceneGroup(SceneData.SceneType.Reward, () =>
        {
            OnBegin(owner);
            UIManager.Instance.CloseUI("UI_SplashScreen", false);
        }, -1);
    }

    /// <summary>
    /// Puts the player at startPos in flying animation and seats the pets in fixed slots. It then
    /// fixes the camera to the side, starts counting moved distance and enters eRewardTime.
    /// </summary>
    void OnBegin(GameFlow owner)
    {
        pb.AnimStats.FlyingAnimation();
        pb.transform.position = startPos;
        RewardMode_Shot.Instance.ShotReady();
        if (pb.FollowPets != null)
        {
            for (int i = 0; i < pb.FollowPets.Length; i++)
            {
                PetBehaviour pet = pb.FollowPets[i];
                if (pet != null)
                {
                    Vector3 pos;
                    // Slots 0 and 1 sit at z -0.5, and slots 2 and 3 at z -0.8, with heights 1 and
                    // 1.4. Slot 0, and any slot past 3, uses the default place.
                    switch (i)
                    {
                        default:
                            pos = new Vector3(0, 1f, -0.5f);
                            break;
                        case 1:
                            pos = new Vector3(0, 1.4f, -0.5f);
                            break;
                        case 2:
                            pos = new Vector3(0, 1f, -0.8f);
                            break;
                        case 3:
                            pos = new Vector3(0, 1.4f, -0.8f);
                            break;
                    }
                    pet.SetFollow(pb, pos,0);
                }
            }
        }
        FollowCameraBase.SetCamera_Reward(pb.transform);
        RuntimeGlobalValue.FollowCamera.FixCamera(new Vector3(7.5f, 1.45f, 2f), new Vector3(0, -90f, 0), pb.transform);
        // Adds the length of each move step whatever its direction, so overrunDistance is path
        // length rather than forward progress.
        pb.PawnContorl.OnMoveDelta = (v) =>
        {
            overrunDistance += v.magnitude;
        };
        AudioController.Instance.Play(SoundID.Background_Reward, true);
        pb.SetState((long)PlayerState.eRewardTime);
    }

    /// <summary>
    /// Streams the next reward section when fewer than 100 units of loaded scenery remain. For
    /// example, with total 240 and overrun 145 the gap is 95, so a load starts. More than two
    /// cached sections makes it drop the one at index 0 first. It leaves for endless mode once
    /// overrunDistance exceeds rewardDistance.
    /// </summary>
    public override void Run(GameFlow owner)
    {
        base.Run(owner);
        if (checking)
        {
            if (Mathf.Abs(overrunDistance - totalDistance) < 100f)
            {
                checking = false;
                if (SceneAssetManager.Instance.GetCacheCount(SceneData.SceneType.Reward) > 2)
                {
                    SceneAssetManager.Instance.RemoveCache(SceneData.SceneType.Reward, 0);
                }
                SceneAssetManager.Instance.LoadSceneAuto(-1);
            }
        }
        if (overrunDistance > rewardDistance)
        {
            owner.SetState((int)GameState.EndlessMode);
        }
    }

    /// <summary>
    /// Puts back the player's normal model and clears OnSceneReady, so later scene loads no longer
    /// add to the reward totals. It then clears the reward scenes and ends the shot effect.
    /// </summary>
    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);
        pb.ChangePlayerModel(playerModel);
        UIManager.Instance.ShowUI("UI_Main");
        SceneAssetManager.Instance.OnSceneReady = null;
        SceneAssetManager.Instance.Clear(SceneData.SceneType.Reward);
        RewardMode_Shot.Instance.ShotEnd();
    }

    /// <summary>
    /// Shows the splash screen, waits until the player leaves eRewardTime, then waits one more
    /// frame. The player is invincible for the 0.25 second stand before running resumes.
    /// </summary>
    public override IEnumerator OnExitTransition(GameFlow owner)
    {
        UIManager.Instance.ShowUI("UI_SplashScreen", false);
        while (true)
        {
            if (pb.CurrentState != (long)PlayerState.eRewardTime)
            {
                break;
            }
            yield return null;
        }
        yield return null;
        invincible = true;
        pb.SetState(PlayerState.eStand);
        yield return new WaitForSeconds(0.25f);
        pb.SetState(PlayerState.eRun);
        invincible = false;
        UIManager.Instance.CloseUI("UI_SplashScreen", false);
    }
}

public class G_RunEndState : FSMState<GameFlow>
{
    /// <summary>
    /// Exit sets this back to false, so it must be set before each entry that should show a result
    /// screen.
    /// </summary>
    public bool showReward;

    public G_RunEndState(long id) : base(id) { }

    public override void Enter(GameFlow owner)
    {
        base.Enter(owner);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.PlayGameTimes, 1);
        // A FingerGuide_Task of 111 or 222 means a guided task is finishing. The 222 case also
        // sets the task to 3 and restores the role saved by story 102.
        if (SaveDataManager.FingerGuide_Task == 111)
        {
            //传送完成 游戏结束 开启任务
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.MainTask, 1);
            JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "接受主线任务1完成游戏");
        }
        else if (SaveDataManager.FingerGuide_Task == 222)
        {
            //点击确认 游戏结束 开启任务
            SaveDataManager.FingerGuide_Task = 3;
            SaveDataManager.CurrentRoleID = SaveDataManager.LastRoleID;
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.MainTask, 1);
            JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "接受主线任务2完成游戏");
        }
        //任务完成进度保存
        TaskAssetManager.Instance.SaveData(); 
        // Runs after the task notifies above, so the saved task data includes this run's progress.
        TaskAssetManager.Instance.RemoveAllShotcondition();
        if (UIManager.Instance.IsShowing("UI_ActionPro"))
        {
            UIManager.Instance.CloseUI("UI_ActionPro", false);
        }
        // With showReward set, a GameArenaTag of 0 shows the balance screen and any other value
        // shows the arena result. Without it, the state moves straight on to Wait.
        if (showReward)
        {
            UIManager.Instance.CloseUI("UI_Main", false);
            if(SaveDataManager.GameArenaTag == 0)
                showUIBalance();
            else
                showArenaResult();
        }
        else
        {
            owner.SetState((int)GameState.Wait);
        }
    }

    public override void Run(GameFlow owner)
    {
        base.Run(owner);
    }

    public override void Exit(GameFlow owner)
    {
        base.Exit(owner);
        //销毁角色
        var pb = owner.LocalPlayerObj.GetComponent<PlayerBehaviour>();
        // Object.Destroy takes effect at the end of the frame, so pb and its FollowPets can still
        // be read below.
        UnityEngine.Object.Destroy(pb.gameObject);
        if (pb.FollowPets != null)
        {
            //销毁宠物
            for (int i = 0; i < pb.FollowPets.Length; i++)
            {
                PetBehaviour pet = pb.FollowPets[i];
                if (pet != null)
                {
                    UnityEngine.Object.Destroy(pet.gameObject);
                }
            }
        }
        UnityEngine.Object.Destroy(RuntimeGlobalValue.FollowCameraObj);
        ScenceInteractObjectManager.Instance.Clear();
        // Clears every scene type. Endless mode is then reset so the next run starts its distances
        // over.
        SceneAssetManager.Instance.Clear(SceneData.SceneType.All);
        (owner.GetState((int)GameState.EndlessMode) as G_EndlessMode).Reset();
        ItemsAssetManageer.Instance.Clearbonus();
        showReward = false;
    }

    /// <summary>
    /// Both result screens get the same balance data from RewardAssetManager and differ only in the
    /// UI they open.
    /// </summary>
    void showUIBalance()
    {
        UIManager.Instance.ShowUI("UI_Balance", RewardAssetManager.Instance.GetBalanceData());
    }

    void showArenaResult()
    {
        UIManager.Instance.ShowUI("UI_ArenaResult", RewardAssetManager.Instance.GetBalanceData());
    }
}
