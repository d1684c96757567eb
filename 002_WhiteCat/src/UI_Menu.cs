/*
 * Drives the main menu screen: it previews the current role and pet, shows their score and coin
 * bonus, and sends the player on to other screens. Init registers OnEvent for two UIManager
 * events. UIMenuPart toggles the menu panel, and UITaskPart slides the camera and buttons between
 * menu and task layouts. OnShow starts the OnLoadUILevel coroutine, which loads the preview scene
 * if it is absent, then refreshes the preview, the bonus text and the task and achievement tips.
 * Clicks on the start, arena and rank buttons require a stored player name first. The task button
 * and OnShow together advance a guide sequence held in SaveDataManager.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UI_Menu : UIBase
{
    GameObject player;

    /// <summary>
    /// Re-found by name on every UITaskPart event, so it always refers to the camera in the
    /// currently loaded scene.
    /// </summary>
    GameObject PreviewCamera;

    public GameObject UI_Menu_Part;

    public GameObject UI_Menu_LiBao;

    public GameObject StartButton;

    Animation _animation;

    public UILabel SkillsBuff;

    public UISprite SkillsBuffBg;

    public UIButton MatchButton;
    public UILabel MatchLabel;
    public UISprite MatchSprite;
    public UISprite MatchAdd;

    public GameObject UI_Menu_TaskTip;
    public GameObject UI_Menu_AchieveTip;

    /// <summary>
    /// Static, so it outlives any single menu instance; it is cleared only after the first
    /// preview-scene load finishes.
    /// </summary>
    private static bool IsFirstLoad = true;

    protected override void Init()
    {
        base.Init();

        // One handler serves both events; OnEvent tells them apart by eventType.
        UIManager.RegisterUIEventHander(UIEventType.UIMenuPart, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.UITaskPart, OnEvent);
    }

    private void OnEvent(UIEventType eventType, object parma)
    {
        if (eventType == UIEventType.UIMenuPart)
        {
            if (UI_Menu_Part != null)
            {
                // The parameter is round-tripped through ToString, so a bool true arrives as
                // "True" and parses, while any text other than a boolean string throws a
                // FormatException.
                UI_Menu_Part.active = Boolean.Parse(parma.ToString());
            }
        }
        if (eventType == UIEventType.UITaskPart)
        {
            PreviewCamera = GameObject.Find("Main Camera");
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            GameObject pet = GameObject.FindGameObjectWithTag("Pet");
            // "Open" plays every tween forward into the task layout and turns the models to 164°;
            // any other value plays them in reverse back to the menu layout and restores 180°.
            if (parma.ToString() == "Open")
            {
                if (PreviewCamera && StartButton)
                {
                    PreviewCamera.GetComponent<TweenPosition>().PlayForward();
                    StartButton.GetComponent<TweenPosition>().PlayForward();
                    StartButton.GetComponent<TweenScale>().PlayForward();
                    SkillsBuffBg.GetComponent<TweenPosition>().PlayForward();
                    MatchButton.GetComponent<TweenPosition>().PlayForward();
                    MatchButton.GetComponent<TweenScale>().PlayForward();
                    player.transform.eulerAngles = new Vector3(0, 164, 0);
                    if (pet != null)
                    {
                        pet.transform.eulerAngles = new Vector3(0, 164, 0);
                    }
                }
            }
            else
            {
                // Tips are recomputed before returning to the menu layout, so task or achievement
                // progress made while the task panel was open shows up at once.
                setShowTip();
                if (PreviewCamera && StartButton)
                {
                    PreviewCamera.GetComponent<TweenPosition>().PlayReverse();
                    StartButton.GetComponent<TweenPosition>().PlayReverse();
                    StartButton.GetComponent<TweenScale>().PlayReverse();
                    SkillsBuffBg.GetComponent<TweenPosition>().PlayReverse();
                    MatchButton.GetComponent<TweenPosition>().PlayReverse();
                    MatchButton.GetComponent<TweenScale>().PlayReverse();
                    player.transform.eulerAngles = new Vector3(0, 180, 0);
                    if (pet != null)
                    {
                        pet.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                }
            }
        }
    }

    void EnterEndlessGame()
    {
        // Goes through the event system, so OnEvent hides UI_Menu_Part before the ready screen
        // opens.
        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
        UIManager.Instance.CloseUI("UI_Set", false);
        UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);
        UIManager.Instance.ShowUI("UI_Ready");
        Hide();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if (clickedObj.name == "UI_Menu_StartButton")
        {
            // While the finger guide is at step 101 or 102, the game goes straight into the
            // run-ready state, with no name prompt and no ready screen.
            if (SaveDataManager.FingerGuide_Task == 101 || SaveDataManager.FingerGuide_Task == 102)//判断是否开启引导
            {
                UIManager.Instance.CloseUI("UI_Guide_Finger", false);//关闭引导UI

                GameFlow.Instance.SetState((long)GameState.RunReady);//进入loading

                UIManager.Instance.CloseUI("UI_Coin", false);
            }
            else
            {
                if (String.IsNullOrEmpty(SaveDataManager.EndLessModePlayerName))
                {
                    // The callback stores whatever was typed, even an empty string, but it only
                    // enters the game when the name is non-empty; an empty entry leaves the player
                    // on the menu and prompts again on the next click.
                    UI_Name.ShowName("你的名字", (x) =>
                    {
                        SaveDataManager.EndLessModePlayerName = x;
                        if (!String.IsNullOrEmpty(x) && x.Length > 0)
                        {
                            EnterEndlessGame();
                        }
                    });
                }
                else
                {
                    EnterEndlessGame();
                }
            }
        }
        else if (clickedObj.name == "UI_Menu_SelRole")
        {
            // The bonus panel and match button are hidden while a selection screen covers the
            // menu; OnShow turns them back on.
            setBuffViewActive(false);
            UIManager.Instance.ShowUI("UI_SelRole");
            UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);
        }
        else if (clickedObj.name == "UI_Menu_Fit")
        {
            setBuffViewActive(false);
            UIManager.Instance.ShowUI("UI_SelFit");
        }
        else if (clickedObj.name == "UI_Menu_Zuoji")
        {
            UIManager.Instance.ShowUI("UI_Rides");
        }
        else if (clickedObj.name == "UI_Menu_Pets")
        {
            setBuffViewActive(false);
            UIManager.Instance.ShowUI("UI_SelPet");
            UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);
            
        } 
        else if (clickedObj.name == "UI_Menu_Arena")
        {
            if (String.IsNullOrEmpty(SaveDataManager.EndLessModePlayerName))
            {
                UI_Name.ShowName("你的名字", (x) =>
                {
                    SaveDataManager.EndLessModePlayerName = x;
                    if (!String.IsNullOrEmpty(x) && x.Length > 0)
                    {
                        UIManager.Instance.ShowUI("UI_Arena");
                    }
                });
            }
            else
            {
                UIManager.Instance.ShowUI("UI_Arena");
            }
        }
        else if (clickedObj.name == "UI_Menu_Rank")
        {
            if (String.IsNullOrEmpty(SaveDataManager.EndLessModePlayerName))
            {
                UI_Name.ShowName("你的名字", (x) =>
                {
                    SaveDataManager.EndLessModePlayerName = x;
                    if (!String.IsNullOrEmpty(x) && x.Length > 0)
                    {
                        UIManager.Instance.ShowUI("UI_Rank");
                    }
                });
            }
            else
            {
                UIManager.Instance.ShowUI("UI_Rank");
            }
        }
        else if (clickedObj.name == "UI_Menu_Task")
        {
            UIManager.Instance.ShowUI("UI_TaskAndAchieve","task");
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
            // Guide step 1 becomes 2 here, and OnShow later moves 2 to 3 when FingerGuide_Task is
            // 111. The click then moves 3 to 4. The progress value advances even if
            // FingerGuide_Task does not match, and in that case no finger is shown.
            if (SaveDataManager.Guide_TaskProgress == 1)//引导任务
            {
                SaveDataManager.Guide_TaskProgress = 2;
                if (SaveDataManager.FingerGuide_Task == 11)
                {
                    UIManager.Instance.CloseUI("UI_Guide_Finger", false);
                    UIManager.Instance.ShowUI("UI_Guide_Finger");
                    UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Task");
                    JavaCommunication.Instance.OnTDEvent("流失与留存","流失情况","接受主线任务1");
                }
            }
            else if (SaveDataManager.Guide_TaskProgress == 3)//引导任务
            {
                SaveDataManager.Guide_TaskProgress = 4;
                if (SaveDataManager.FingerGuide_Task == 2)
                {
                    UIManager.Instance.CloseUI("UI_Guide_Finger", false);
                    // Guide finger state moves from 2, which OnShow set, to 22 before the finger
                    // UI is reopened.
                    SaveDataManager.FingerGuide_Task = 22;
                    UIManager.Instance.ShowUI("UI_Guide_Finger");
                    UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Task");
                    JavaCommunication.Instance.OnTDEvent("流失与留存", "流失情况", "接受主线任务2");
                }
            }
        }
        else if (clickedObj.name == "UI_Menu_ChengJiu")
        {
            UIManager.Instance.ShowUI("UI_TaskAndAchieve","achi");
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
        }
        Debuger.Log(clickedObj.name);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The coroutine is started by its string name, so renaming OnLoadUILevel would stop the
        // preview scene from loading without a compile error.
        StartCoroutine("OnLoadUILevel");
        if (UI_SelRole.IsUserClothers == 0)//判断是否使用装备
        {
            // With equipment turned off, the stored clothes choice is reset to 0 before the
            // preview; both branches then show the same role ID.
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
        }
        else
        {
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
        }
        // CurrentChoseButton is a slot position, not a pet ID; getPetIDInPos maps it to the pet
        // shown and used for bonuses.
        int currentPet = SaveDataManager.CurrentChoseButton;
        int PetID = SaveDataManager.getPetIDInPos(currentPet);
        UI_Menu_PreShow.Instance.PetShow(PetID,currentPet);
        UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        UIManager.Instance.ShowUI("UI_Coin");
        UIManager.Instance.ShowUI("UI_Set");
        Debuger.Log(SaveDataManager.CurrentRoleID);
        Debuger.Log("Menu界面初始化显示人物宠物");
        setBuffViewActive(true);
        showBuffInfo();
        setShowTip();
        // This only advances once the task button has already moved progress to 2 and the finger
        // guide is at 111, which keeps the guide steps in order.
        if (SaveDataManager.Guide_TaskProgress == 2 && SaveDataManager.FingerGuide_Task == 111)//引导任务按顺序执行
        {
            SaveDataManager.Guide_TaskProgress = 3;
            SaveDataManager.FingerGuide_Task = 2;
            UIManager.Instance.ShowUI("UI_Guide_Finger");
            UIManager.UIEventNotify(UIEventType.UIGuideFinger, "Menu");
        }
    }

    /// <summary>
    /// Adds a role part and a pet part into equal score and coin percentages. Roles 1–3 give a base
    /// plus a per-level step above level 1, while role 101 gives a flat 100. Example: role 2 at
    /// level 3 gives 10 + 2×1.5 = 13, and pet 3 at level 2 gives 10 + 1×1.5 = 11.5, for 24.5% in
    /// both lines. An unknown role or pet adds 0.
    /// </summary>
    public void showBuffInfo()
    {
        int roleID = SaveDataManager.CurrentRoleID;
        int roleLevel = SaveDataManager.getRoleLevel(roleID);
        int currentPet = SaveDataManager.CurrentChoseButton;
        int PetID = SaveDataManager.getPetIDInPos(currentPet);
        int petLevel = SaveDataManager.getPetLevel(PetID);
        double scoreBuffer = 0;
        double coinBuffer = 0;
        string sbText = string.Empty;
        if (roleID == 1)
        {
            scoreBuffer = scoreBuffer + 5 + (roleLevel - 1) * 1;
            coinBuffer = coinBuffer + 5 + (roleLevel - 1) * 1;
            MatchSprite.spriteName = "role1pet2";
            // Each known role first hides the match marker; with an unknown role, the sprite and
            // marker keep their previous state.
            MatchAdd.gameObject.SetActive(false);
        }
        else if (roleID == 2)
        {
            scoreBuffer = scoreBuffer + 10 + (roleLevel - 1) * 1.5;
            coinBuffer = coinBuffer + 10 + (roleLevel - 1) * 1.5;
            MatchSprite.spriteName = "role2pet3";
            MatchAdd.gameObject.SetActive(false);
        }
        else if (roleID == 3)
        {
            scoreBuffer = scoreBuffer + 15 + (roleLevel - 1) * 2;
            coinBuffer = coinBuffer + 15 + (roleLevel - 1) * 2;
            MatchSprite.spriteName = "role3pet4";
            MatchAdd.gameObject.SetActive(false);
        }
        else if (roleID == 101)
        {
            scoreBuffer = scoreBuffer + 100;
            coinBuffer = coinBuffer + 100;
            MatchSprite.spriteName = "role101pet4";
            MatchAdd.gameObject.SetActive(false);
        }
        if (PetID == 1)
        {
            scoreBuffer = scoreBuffer + 5 + (petLevel - 1) * 1;
            coinBuffer = coinBuffer + 5 + (petLevel - 1) * 1;
        }
        else if (PetID == 2)
        {
            scoreBuffer = scoreBuffer + 5 + (petLevel - 1) * 1.5;
            coinBuffer = coinBuffer + 5 + (petLevel - 1) * 1.5;
        }
        else if (PetID == 3)
        {
            scoreBuffer = scoreBuffer + 10 + (petLevel - 1) * 1.5;
            coinBuffer = coinBuffer + 10 + (petLevel - 1) * 1.5;
        }
        else if (PetID == 4)
        {
            scoreBuffer = scoreBuffer + 10 + (petLevel - 1) * 2;
            coinBuffer = coinBuffer + 10 + (petLevel - 1) * 2;
        }
        // The marker shows only for these role–pet pairings, which match the sprite names chosen
        // above.
        if ((roleID == 1 && PetID == 2) || (roleID == 2 && PetID == 3) || (roleID == 3 && PetID == 4) || (roleID == 101 && PetID == 4))
        {
            MatchAdd.gameObject.SetActive(true);
        }
        sbText = "得分加成:" + scoreBuffer + "%\n金币加成:" + coinBuffer + "%";
        SkillsBuff.text = sbText.ToString();
    }

    private void SendRolePetTD()//数据统计
    {
        // Sends one analytics event per level: roles 1–3 and pets 1–4, with each level as a
        // string.
        JavaCommunication.Instance.OnTDEvent("角色等级情况","蹦蹦兔等级",SaveDataManager.getRoleLevel(1).ToString());
        JavaCommunication.Instance.OnTDEvent("角色等级情况", "智智龟等级", SaveDataManager.getRoleLevel(2).ToString());
        JavaCommunication.Instance.OnTDEvent("角色等级情况", "猫小椰等级", SaveDataManager.getRoleLevel(3).ToString());
        JavaCommunication.Instance.OnTDEvent("宠物等级情况", "机械鸟等级", SaveDataManager.getPetLevel(1).ToString());
        JavaCommunication.Instance.OnTDEvent("宠物等级情况", "飞天猪等级", SaveDataManager.getPetLevel(2).ToString());
        JavaCommunication.Instance.OnTDEvent("宠物等级情况", "安吉拉等级", SaveDataManager.getPetLevel(3).ToString());
        JavaCommunication.Instance.OnTDEvent("宠物等级情况", "翡翠魔龙等级", SaveDataManager.getPetLevel(4).ToString());
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Only UI_Set is closed here; UI_Coin, which OnShow also opens, stays up.
        UIManager.Instance.CloseUI("UI_Set", false);
    }

    IEnumerator OnLoadUILevel()
    {
        // An object tagged "Zhuantai" means the preview scene is already loaded, so nothing
        // happens and no loading screen appears.
        if (GameObject.FindGameObjectWithTag("Zhuantai") == null)
        {
            if (IsFirstLoad == true)
            {
                UIManager.Instance.ShowUI("UI_Loading");
                RuntimeGlobalValue.DisableInputEvent(true);
                AsyncOperation asy;
                asy = Application.LoadLevelAdditiveAsync("UI_xuanren");
                while (true)
                {
                    // Completion is checked only every 8 seconds, so the loading screen and the
                    // input block last at least 8 seconds even for a fast load.
                    yield return new WaitForSeconds(8f);
                    if (asy.isDone || asy.progress == 1f)
                    {
                        UIManager.Instance.CloseUI("UI_Loading", false);
                        RuntimeGlobalValue.DisableInputEvent(false);
                        IsFirstLoad = false;
                        break;
                    }
                }
            }
            else
            {
                // Same additive load as the first-load branch, except that IsFirstLoad is left
                // unchanged.
                UIManager.Instance.ShowUI("UI_Loading");
                RuntimeGlobalValue.DisableInputEvent(true);
                AsyncOperation asy;
                asy = Application.LoadLevelAdditiveAsync("UI_xuanren");
                while (true)
                {
                    yield return new WaitForSeconds(8f);
                    if (asy.isDone || asy.progress == 1f)
                    {
                        UIManager.Instance.CloseUI("UI_Loading", false);
                        RuntimeGlobalValue.DisableInputEvent(false);
                        break;
                    }
                }
            }
        }
    }

    public void setBuffViewActive(bool isActive)
    {
        SkillsBuffBg.gameObject.SetActive(isActive);
        MatchButton.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 设置tip
    /// </summary>
    public void setShowTip()
    {
        // IsCompleteOrNot is called for every achievement index and its return value is discarded,
        // all before any progress strings are read below.
        for (Int32 i = 0; i < AchieveAssetManager.Instance.GetListCount(); i++)
        {
            AchieveAssetManager.Instance.IsCompleteOrNot(i);
        }
        // Both tips are switched off first, so a tip whose condition no longer holds disappears on
        // refresh.
        UI_Menu_TaskTip.SetActive(false);
        UI_Menu_AchieveTip.SetActive(false);
        if (TmpSaveData.dailyOneProgress == 1 || 
            TmpSaveData.dailyTwoProgress == 1 || 
            TmpSaveData.dailyThreeProgress == 1 || 
            TmpSaveData.dailyFourProgress == 1 || 
            SaveDataManager.GlobalFinishMain == 1)
        {
            UI_Menu_TaskTip.SetActive(true);
        }
        for (Int32 i = 0; i < AchieveAssetManager.Instance.GetListCount(); i++)
        {
            // Progress values "1", "3" or "5" on any achievement turn the tip on; the loop does
            // not stop early, and later entries cannot turn it back off.
            if (AchieveAssetManager.Instance.GetAchieveProgress(i) == "1" ||
                AchieveAssetManager.Instance.GetAchieveProgress(i) == "3" ||
                AchieveAssetManager.Instance.GetAchieveProgress(i) == "5")
            {
                UI_Menu_AchieveTip.SetActive(true);
            }
        }
    }
}
