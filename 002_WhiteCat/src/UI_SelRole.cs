/*
 * Drives the role-selection screen, where the player previews one of three roles, unlocks or
 * levels it with coins or diamonds, toggles an outfit, and finally commits the choice. Clicks
 * arrive through OnClickEventEntry, which updates the previewed role held in Linshi and delegates
 * display to UI_Menu_PreShow. GetLevelUpCoin refreshes the level panel after almost every action;
 * it prices the next level through SetRoleLevelUpNumber and redraws the stat sliders through
 * RoleProShow. Purchases go through GameFlow.Pay, and iPay records whether a later UnlockRole
 * event should be read as an unlock or a level-up. The role chosen here is written to
 * SaveDataManager.CurrentRoleID only when the Use button is pressed.
 */
using UnityEngine;
using GameCommon;
using System.Collections.Generic;

/// <summary>
/// Screen component built on UIBase; the base class drives Init, OnShow and OnHide, and clicks are
/// routed into OnClickEventEntry by name.
/// </summary>
public class UI_SelRole : UIBase
{

    GameObject Role;
    GameObject player;
    /// <summary>
    /// Three star objects shown by level tier in RoleProShow; the array must hold at least three
    /// entries, because indices 0–2 are accessed without a check.
    /// </summary>
    public GameObject[] QualityStars;
    //角色升级
    public UISlider CurrentIntervalSlider;
    public UISlider CurrentDurationSlider;
    public UISlider CurrentScoreSlider;
    public UISlider CurrentGoldSlider;
    public UISprite RoleName;
    public UILabel CurrentLevel;
    public UILabel LevelCoin;
    public UISprite RoleLvUpTpye;
    public UISprite RoleLvUpSp;
    public UISprite RoleLvUpLock;
    public UISprite RoleLvUpMax;
    public UIButton RoleLvUpBtn;
    /// <summary>
    /// Price of the next level as last computed by SetRoleLevelUpNumber, which is also what
    /// GetLevelUpCoin returns; it keeps its old value whenever that method is skipped.
    /// </summary>
    private int LevelUpCoinCount = 0;
    /// <summary>
    /// Outfit applied when the Use button confirms the choice: 0 when no outfit is applied,
    /// otherwise the RoleClothers value that was owned or successfully paid for.
    /// </summary>
    public static int  IsUserClothers=0;//物品是否装备
    /// <summary>
    /// ID (1–3) of the role currently previewed; clicks on the role buttons overwrite it, and it
    /// becomes SaveDataManager.CurrentRoleID only on the Use button.
    /// </summary>
    int Linshi = 1;//临时选
    /// <summary>
    /// True when the next level is priced in coins and false for diamonds; set by
    /// SetRoleLevelUpNumber and read by the level-up branch to choose the Pay currency.
    /// </summary>
    bool IsCoin=true;
    /// <summary>
    /// False when the previewed role is at its level cap or still locked; GetLevelUpCoin resets it
    /// to true on every call, the unlock paths clear it, and UpdateCoin reads it to label
    /// analytics.
    /// </summary>
    bool IsLevelUp=true;
    /// <summary>
    /// Entries for roles 1–3 in index order (role ID minus one); each needs a TweenPosition and a
    /// UIToggle, and OnShow indexes entries 0–2 directly.
    /// </summary>
    public GameObject[] roleshow;
    public UISlider[] rolepro;
    public UILabel LVUpper;

    Animation _animation;
    /// <summary>
    /// 0 while the previewed role shows its normal form and 1 after the Change button has shown its
    /// transformed form; each role button resets it to 0.
    /// </summary>
    int ChangeFlag = 0; //切换标志
    private Dictionary<string, float> SelrolePro = new Dictionary<string, float>();//角色属性变量



    //升级
    public UISprite BtnUnlock;
    public UISprite BtnUse;
    public UILabel UnlockCoin;
    /// <summary>
    /// Chooses how OnEvent handles an UnlockRole event: 0 makes it an unlock of the previewed role
    /// and 1 a level-up. The unlock paths set it to 0 and the level-up path sets it to 1 just
    /// before paying.
    /// </summary>
    public int iPay;
    public bool BtnLevelFlag = false;//升级按钮开关
    public UISprite PaytypeSprite;
    /// <summary>
    /// Selects which purchase pack UpdateCoin credits: 0–3 add coins and 4–7 add diamonds.
    /// </summary>
    private int coin;

    /// <summary>
    /// Subscribes OnEvent to UnlockRole events once, after base initialisation, so that payment
    /// results arriving later can finish the unlock or level-up.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        UIManager.RegisterUIEventHander(UIEventType.UnlockRole, OnEvent);
    }

    /// <summary>
    /// Reacts to an UnlockRole event using the iPay and Linshi values left by the last unlock or
    /// level-up click. Both arguments are ignored, and any iPay value other than 0 or 1 does
    /// nothing.
    /// </summary>
    private void OnEvent(UIEventType eventType, object parma)
    {
        //付费结果
            
        if (iPay == 0)
        {
            // Swaps the unlock button for the use button, then writes level 1 for the newly
            // unlocked role, since level 0 is how a locked role is detected elsewhere in this
            // class.
            BtnUnlock.gameObject.active = false;
            BtnUse.gameObject.active = true;
            
            //单机
            if (Linshi == 2)
            {
                SaveDataManager.setRoleLevel(2, 1);
            }

            if (Linshi == 3)
            {
                SaveDataManager.setRoleLevel(3, 1);
                //超值礼包免费
                SaveDataManager.Gift_SuperValue_Status = 1;
            }
        }
        else if(iPay==1)
        {
            // Level-up result: fires the task condition and then raises the previewed role's
            // level; the panel is redrawn only by a later GetLevelUpCoin call.
            GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.LevelUp, Linshi);
            RoleAssetmanager.Instance.LevelUp(Linshi);
            
        }
        
    }
    
    /// <summary>
    /// Redraws the four stat sliders and the quality stars for a role at a given level, and saves
    /// the interval and duration values through SaveDataManager. Every slider shows progress =
    /// level / maxLevel; for example, level 15 of 30 gives 0.5. A role ID other than 1–3 only
    /// updates the stars.
    /// </summary>
    public void RoleProShow(int id, int level)
    {
        // The level cap comes from RoleAssetmanager; it is used as a divisor, so a cap of 0 would
        // make progress infinite or NaN.
        int maxLevel = RoleAssetmanager.Instance.GetLevelUpper(id);
        
        if (id == 1)
        {
            float progress = (float)level / (float)maxLevel;
            double seconds = 0f;
            
            CurrentIntervalSlider.value = progress;
            CurrentIntervalSlider.GetComponent<UISlider>().value = progress;
            //默认得
           if (level < maxLevel)
            {
                // Role 1 interval: 120 minus one second per level above 1, with an extra second
                // taken off at the cap. With a cap of 30, level 29 gives 92 and level 30 gives 90,
                // which is why the label at cap−1 reads -2S.
                seconds = 120 - (level - 1) * 1;
            }
            else
            {
                seconds = 120 - level * 1;
            }
            SaveDataManager.SetRoleIDInterval(1, (float)seconds);
            CurrentIntervalSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = ((int)seconds).ToString()+"S";
            // The hint shows the change from the next level-up: -2S when the next level is the
            // cap, -1S below that, and "--" once capped.
            if (level < maxLevel)
            {
                if(level==maxLevel-1)
                {
                    CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-2S";
                }
                else
                {
                    CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-1S";
                }
                
            }
            else
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }

            CurrentDurationSlider.value = progress;
            CurrentDurationSlider.GetComponent<UISlider>().value = progress;


            //默认得
            if (level < maxLevel)
            {
                // Role 1 duration: 10 plus one second per level above 1, with an extra second at
                // the cap. With a cap of 30, level 29 gives 38 and level 30 gives 40, matching the
                // +2S hint.
                seconds = 10 + (level - 1) * 1;
            }
            else
            {
                seconds = 10 + level * 1;
            }
            SaveDataManager.SetRoleIDDuration(1, (float)seconds);
            CurrentDurationSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = seconds.ToString() + "S";
            if (level < maxLevel)
            {
                if (level == maxLevel - 1)
                {
                    CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2S";
                }
                else
                {
                    CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1S";
                }
            }
            else
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }

             // Score and gold bonuses are only displayed, not saved: 5% at level 1 plus 1% per
             // level, so level 10 shows 14%; unlike the time stats they take no extra step at the
             // cap.
             CurrentScoreSlider.value = progress;
             CurrentScoreSlider.GetComponent<UISlider>().value = progress;

            //默认得
             CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (5 + (level - 1) * 1) + "%";
             if (level < maxLevel)
             {
                 CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1%";
             }
             else
             {
                 CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
             }

             CurrentGoldSlider.value = progress;
             CurrentGoldSlider.GetComponent<UISlider>().value = progress;
             //默认得
             CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (5 + (level - 1) * 1) + "%";
             if (level < maxLevel)
             {
                 CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1%";
             }
             else
             {
                 CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
             }


              
        }

        
        // Role 2 uses the same scheme with a 110 s base interval, a 15 s base duration, and 10%
        // bonuses growing by 1.5% per level.
        if (id == 2)
        {
            float progress = (float)level / (float)maxLevel;
            double seconds = 0f;

            CurrentIntervalSlider.value = progress;
            CurrentIntervalSlider.GetComponent<UISlider>().value = progress;
            //默认得
            if (level < maxLevel)
            {
                // Example with a cap of 30: level 1 gives 110, level 29 gives 82, and level 30
                // gives 80.
                seconds = 110 - (level - 1) * 1;
            }
            else
            {
                seconds = 110 - level * 1;
            }
            SaveDataManager.SetRoleIDInterval(2, (float)seconds);
            CurrentIntervalSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = seconds.ToString() + "S";
            if (level < maxLevel)
            {
                if (level == maxLevel - 1)
                {
                    CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-2S";
                }
                else
                {
                    CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-1S";
                }

            }
            else
            {
                CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }

            CurrentDurationSlider.value = progress;
            CurrentDurationSlider.GetComponent<UISlider>().value = progress;


            //默认得
            if (level < maxLevel)
            {
                seconds = 15 + (level - 1) * 1;
            }
            else
            {
                seconds = 15 + level * 1;
            }
            SaveDataManager.SetRoleIDDuration(2, (float)seconds);
            CurrentDurationSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = seconds.ToString() + "S";
            if (level < maxLevel)
            {
                if (level == maxLevel - 1)
                {
                    CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2S";
                }
                else
                {
                    CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1S";
                }
            }
            else
            {
                CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }

            CurrentScoreSlider.value = progress;
            CurrentScoreSlider.GetComponent<UISlider>().value = progress;

            //默认得
            CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (10 + (level - 1) * 1.5) + "%";
            // The bonus is computed as a double, so even levels show a fractional value; for
            // example, level 2 gives 10 + 1 × 1.5 = 11.5%.
            if (level < maxLevel)
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1.5%";
            }
            else
            {
                CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }

            CurrentGoldSlider.value = progress;
            CurrentGoldSlider.GetComponent<UISlider>().value = progress;
            //默认得
            CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (10 + (level - 1) * 1.5) + "%";
            if (level < maxLevel)
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1.5%";
            }
            else
            {
                CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
            }

        }
        // Role 3 uses a 105 s base interval, a 20 s base duration, and 15% bonuses growing by 2%
        // per level.
        if (id == 3)
        {
            float progress = (float)level / (float)maxLevel;
            double seconds = 0f;
            
                CurrentIntervalSlider.value = progress;
                CurrentIntervalSlider.GetComponent<UISlider>().value = progress;
                //默认得
                if (level < maxLevel)
                {
                    // Example with a cap of 30: level 29 gives 105 − 28 = 77 and level 30 gives
                    // 75.
                    seconds = 105 - (level - 1) * 1;
                }
                else
                {
                    seconds = 105 - level * 1;
                }
                SaveDataManager.SetRoleIDInterval(3, (float)seconds);
                CurrentIntervalSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = seconds.ToString() + "S";
                if (level < maxLevel)
                {
                    if (level == maxLevel - 1)
                    {
                        CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-2S";
                    }
                    else
                    {
                        CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "-1S";
                    }

                }
                else
                {
                    CurrentIntervalSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
                }

                CurrentDurationSlider.value = progress;
                CurrentDurationSlider.GetComponent<UISlider>().value = progress;


                //默认得
                if (level < maxLevel)
                {
                    seconds = 20 + (level - 1) * 1;
                }
                else
                {
                    seconds = 20 + level * 1;
                }
                SaveDataManager.SetRoleIDDuration(3, (float)seconds);
                CurrentDurationSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = seconds.ToString() + "S";
                if (level < maxLevel)
                {
                    if (level == maxLevel - 1)
                    {
                        CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2S";
                    }
                    else
                    {
                        CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+1S";
                    }
                }
                else
                {
                    CurrentDurationSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
                }

                CurrentScoreSlider.value = progress;
                CurrentScoreSlider.GetComponent<UISlider>().value = progress;

                //默认得
                CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (15 + (level - 1) * 2) + "%";
                // Level 10 shows 15 + 9 × 2 = 33% for both score and gold.
                if (level < maxLevel)
                {
                    CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2%";
                }
                else
                {
                    CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
                }

                CurrentGoldSlider.value = progress;
                CurrentGoldSlider.GetComponent<UISlider>().value = progress;
                //默认得
                CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = (15 + (level - 1) * 2) + "%";
                if (level < maxLevel)
                {
                    CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "+2%";
                }
                else
                {
                    CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = "--";
                }
            }

        // All stars are hidden first so that a lower level shown after a higher one does not leave
        // stale stars lit.
        QualityStars[0].active = false;
        QualityStars[1].active = false;
        QualityStars[2].active = false;

        // Stars are cumulative tiers: one at level 10, two at 20 and three at 30; level 25, for
        // example, lights stars 0 and 1.
        if (level >= 10)
        {
            QualityStars[0].active = true;
            if (level >= 20)
            {
                QualityStars[1].active = true;
            }
            if (level >= 30)
            {
                QualityStars[2].active = true;
            }
        }
    }



    /// <summary>
    /// Handles every button on this screen by comparing the clicked object's name; an unknown name
    /// still plays the click sound and falls through to the GetLevelUpCoin refresh at the end.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(SoundID.UI_ButtonClick);

       
        // Seeds the previewed role from the saved role when Linshi is 0; a saved ID above 100
        // falls back to role 1.
        if (Linshi == 0)
        {
            Linshi = SaveDataManager.CurrentRoleID;
            if (SaveDataManager.CurrentRoleID > 100)
            {
                Linshi = 1;
            }
        }

        // Confirms the choice: closes this screen, settles which outfit will be worn (paying for
        // it if it is not yet owned), commits Linshi as the current role, and opens the menu.
        if (clickedObj.name == "UI_SelRole_Use")
        {
        
            //选择角色界面过程中暂停角色做游戏中的变化
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);

            // The screen is closed before the outfit payment runs, so a failed payment still
            // leaves the role committed, with IsUserClothers set to 0.
            UIManager.Instance.CloseUI("UI_SelRole");

            Debuger.Log(Linshi + "临时变量为");
                //皮肤没有激活
            if (SaveDataManager.RoleClothers == 0)
            {

                IsUserClothers = 0;
            }
                //荷官大妞有1
            else if (SaveDataManager.RoleClothers == 1)
            {
                    //未激活
                if (SaveDataManager.IshasGraceClo == 0)
                {
                    // An unowned outfit is charged here, with first argument 2, the same one the
                    // diamond sprite maps to elsewhere in this class. Ownership is recorded only
                    // when Pay returns true.
                    if (GameFlow.Pay(2, 50, 0))
                    {
                        SaveDataManager.IshasGraceClo = 1;
                        IsUserClothers = SaveDataManager.RoleClothers;
                    }
                    else
                    {
                        //失败
                        IsUserClothers = 0;
                    }
                }
                else
                {
                    IsUserClothers = SaveDataManager.RoleClothers; 
                }
            }
                //荷官乔2
            else if (SaveDataManager.RoleClothers == 2)
            {
                if (SaveDataManager.IshasJoeClo == 0)
                {
                    if (GameFlow.Pay(2, 100, 0))
                    {

                        SaveDataManager.IshasJoeClo = 1;
                        IsUserClothers = SaveDataManager.RoleClothers;
                    }
                    else
                    {
                        //失败
                        IsUserClothers = 0;
                    }
                }
                else
                {
                    IsUserClothers = SaveDataManager.RoleClothers;
                }
            }

            // The role choice is saved only at this point; the Return button leaves CurrentRoleID
            // untouched.
            SaveDataManager.CurrentRoleID = Linshi;

            Debuger.Log("SaveDataManager.CurrentRoleID =============" + SaveDataManager.CurrentRoleID);
            UIManager.Instance.ShowUI("UI_Menu", null);
        }
        else if (clickedObj.name == "UI_SelRole_Role1")  //荷官大乔
        {
            // Selecting a role first restores the pet preview and removes an effect object, then
            // clears any outfit so that the new role is shown in its default look.
            resetPetAndRole();
            SaveDataManager.RoleClothers = 0;
            
            UI_Menu_PreShow.Instance.RoleShow(1);
            // Role 1 has no unlock price here, so the unlock button is always hidden for it.
            BtnUnlock.gameObject.active=false;
            // Every entry except the selected role's is tweened back; the selected entry is not
            // played forward here.
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 0)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                    
                }
            }
            RoleName.spriteName = "UI_SelRole_GraceIcon";

            // Records the previewed role and resets the transform toggle so that the next Change
            // click shows the transformed form.
            Linshi = 1;
            ChangeFlag = 0;

            // Stopping first keeps the previous role's switch sound from overlapping the new one.
            AudioController.Instance.Stop();
            AudioController.Instance.Play(SoundID.UI_SwithRole,Linshi);
        }
        else if (clickedObj.name == "UI_SelRole_Role2")  //智智龟
        {
            resetPetAndRole();
            SaveDataManager.RoleClothers = 0;
            
            UI_Menu_PreShow.Instance.RoleShow(2);//显示第二个角色
            for(int i= 0;i<roleshow.Length;i++)
            {
                if(i!=1)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();

                }
            }
            

            RoleName.spriteName = "UI_SelRole_JoeIcon"; 
            Linshi = 2;
            ChangeFlag = 0;
            AudioController.Instance.Stop();
            AudioController.Instance.Play(SoundID.UI_SwithRole,Linshi);
            

            // A saved level of 0 or less means role 2 is still locked, so the unlock button is
            // shown with a diamond price.
            if (SaveDataManager.getRoleLevel(2) <= 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_Diamond";
                // This text is later read back with int.Parse when paying, so it must stay a plain
                // integer or Parse throws a FormatException.
                UnlockCoin.text = "300";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else
            {
                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "UI_SelRole_Role3")
        {
            resetPetAndRole();
            SaveDataManager.RoleClothers = 0;
            
            UI_Menu_PreShow.Instance.RoleShow(3);//显示第三个角色
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 2)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();

                }
            }
            RoleName.spriteName = "UI_SelRole_AijiIcon";
            Linshi = 3;
            ChangeFlag = 0;
            AudioController.Instance.Stop();
            AudioController.Instance.Play(SoundID.UI_SwithRole,Linshi);
            // Role 3 follows the same unlock rule, priced at 500 diamonds.
            if (SaveDataManager.getRoleLevel(3) <= 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_Diamond";
                UnlockCoin.text = "500";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
                
            }
            else
            {
                BtnUnlock.gameObject.active = false;
            }
        }
        else if (clickedObj.name == "UI_SelRole_Return")
        {
            //选择角色界面结束角色暂停做游戏中的变化
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            // Leaves without committing: the preview is reset to the saved role with the outfit
            // cleared, the screen closes, and the menu opens. Linshi is not written to
            // CurrentRoleID.
            Hide();

            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
            SaveDataManager.RoleClothers = 0;
            UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);


            Debuger.Log("Return UI_Menu");
            var data = DataFileManager.Instance.GetData<RoleData>("Role");

            UIManager.Instance.CloseUI("UI_SelRole");
            UIManager.Instance.ShowUI("UI_Menu", null);
            resetPetAndRole();
        }

        else if (clickedObj.name == "UI_SelRole_BtnLevel")
        {
            // The locked check here reads the saved current role, not the previewed Linshi. When
            // that role is locked, this button behaves like the Unlock button.
            if (SaveDataManager.getRoleLevel(SaveDataManager.CurrentRoleID) == 0)
            {
                // Clearing IsLevelUp and setting iPay to 0 mark this as an unlock, both for
                // OnEvent and for the analytics in UpdateCoin.
                IsLevelUp = false;
                iPay = 0;
                // The currency is chosen by the sprite name set by the role button. A successful
                // coin payment unlocks only role 2, while a diamond payment unlocks role 2 or 3;
                // unlocking role 3 also sets the gift status to 1.
                if (PaytypeSprite.spriteName == "UI_Menu_coin")
                {
                    if (GameFlow.Pay(1, int.Parse(UnlockCoin.text),0))
                    {
                        BtnUnlock.gameObject.active = false;
                        BtnUse.gameObject.active = true;
                        //单机
                        if (Linshi == 2)
                        {
                            SaveDataManager.setRoleLevel(2, 1);

                        }

                    }
                    else
                    {

                    }
                }
                else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
                {
                    if (GameFlow.Pay(2, int.Parse(UnlockCoin.text),0))
                    {
                        BtnUnlock.gameObject.active = false;
                        BtnUse.gameObject.active = true;
                        
                        if (Linshi == 3)
                        {
                            SaveDataManager.setRoleLevel(3, 1);
                            //超值礼包免费
                            SaveDataManager.Gift_SuperValue_Status = 1;
                        }

                        //单机
                        if (Linshi == 2)
                        {
                            SaveDataManager.setRoleLevel(2, 1);

                        }
                    }
                    else
                    {
                        //失败
                    }
                }
                else
                { }//结束


            }


            else
            {
                // BtnLevelFlag is cleared while the level-up runs and restored at the end, so a
                // re-entrant click during payment is ignored. OnShow re-arms it.
                if (BtnLevelFlag == true)
                {
                    BtnLevelFlag = false;
                    // The task event fires and iPay is set to 1 before Pay runs, whatever the
                    // payment result.
                    GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.LevelUp, Linshi);
                    //是否已经拥有了
                    iPay = 1;
                    // Roles 2 and 3 must already be unlocked (level above 0), while role 1 is
                    // never checked. In every case IsLevelUp must still be true, meaning the role
                    // is below its cap and not locked.
                    if (Linshi == 2)
                    {
                        if (SaveDataManager.getRoleLevel(2) > 0)
                        {
                            if (IsLevelUp == true)
                            {
                                if (IsCoin == true)
                                {
                                    // The price comes from GetLevelUpCoin, which also redraws the
                                    // panel at the current level; the level rises only after a
                                    // successful Pay.
                                    if (GameFlow.Pay(1, GetLevelUpCoin(Linshi),0))
                                    {
                                        RoleAssetmanager.Instance.LevelUp(Linshi);
                                    }
                                    else
                                    {

                                    }
                                }
                                else
                                {
                                    if (GameFlow.Pay(2, GetLevelUpCoin(Linshi),0))
                                    {
                                        RoleAssetmanager.Instance.LevelUp(Linshi);
                                    }
                                    else
                                    {

                                    }
                                }
                            }
                            else
                            {

                            }
                        }
                        else
                        {

                        }
                    }
                    else if (Linshi == 3)
                    {
                        if (SaveDataManager.getRoleLevel(3) > 0)
                        {
                            if (IsLevelUp == true)
                            {
                                if (IsCoin == true)
                                {
                                    if (GameFlow.Pay(1, GetLevelUpCoin(Linshi),0))
                                    {
                                        RoleAssetmanager.Instance.LevelUp(Linshi);
                                    }
                                    else
                                    {

                                    }
                                }
                                else
                                {

                                    if (GameFlow.Pay(2, GetLevelUpCoin(Linshi),0))
                                    {
                                        RoleAssetmanager.Instance.LevelUp(Linshi);
                                    }
                                    else
                                    {

                                    }
                                }
                            }
                            else
                            {

                            }

                        }
                        else
                        {

                        }

                    }
                    else if (Linshi == 1)
                    {
                        if (IsLevelUp == true)
                        {
                            if (IsCoin == true)
                            {
                                if (GameFlow.Pay(1, GetLevelUpCoin(Linshi),0))
                                {
                                    RoleAssetmanager.Instance.LevelUp(Linshi);
                                }
                                else
                                {

                                }
                            }
                            else
                            {
                                if (GameFlow.Pay(2, GetLevelUpCoin(Linshi),0))
                                {
                                    RoleAssetmanager.Instance.LevelUp(Linshi);
                                }
                                else
                                {

                                }
                            }
                        }
                        else
                        {

                        }
                    }
                    else
                    { }//结束



                    // The flag is re-armed only inside this branch, so a click made while it is
                    // already false leaves it false.
                    BtnLevelFlag = true;
                }
               
            }
        }
        else if (clickedObj.name == "UI_SelRole_Unlock")
        {
            // Same unlock flow as the locked branch of the level button, but it always runs and
            // relies on the price and sprite set by the last role button.
            iPay = 0;
            IsLevelUp = false;
            if (PaytypeSprite.spriteName == "UI_Menu_coin")
            {
                if (GameFlow.Pay(1, int.Parse(UnlockCoin.text),0))
                {
                    BtnUnlock.gameObject.active = false;
                    BtnUse.gameObject.active = true;
                    
                    //单机
                    if (Linshi == 2)
                    {
                        SaveDataManager.setRoleLevel(2, 1);
                    }


                }
                else
                { 

                }
            }
            else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
            {
                // A diamond unlock of role 3 also sets the gift status to 1; role 2 can be
                // unlocked with either currency.
                if (GameFlow.Pay(2, int.Parse(UnlockCoin.text),0) == false)
                {
                    //失败
                }
                else
                {
                    BtnUnlock.gameObject.active = false;
                    BtnUse.gameObject.active = true;

                    
                    if (Linshi == 3)
                    {
                        SaveDataManager.setRoleLevel(3, 1);
                        //超值礼包免费
                        SaveDataManager.Gift_SuperValue_Status = 1;
                    }

                    //单机
                    if (Linshi == 2)
                    {
                        SaveDataManager.setRoleLevel(2, 1);
                    }
                    
                }
            }
            else
            { }//结束
        }
        else if (clickedObj.name == "UI_SelRole_Grace")
        {
            // Toggles between no outfit (0) and outfit 1; if outfit 2 is active the click leaves
            // it unchanged. Either way, role 1 is re-shown.
            if (SaveDataManager.RoleClothers == 1)
            {
                SaveDataManager.RoleClothers = 0;
            }
            else if (SaveDataManager.RoleClothers == 0)
            {
                SaveDataManager.RoleClothers = 1;

            }
            UI_Menu_PreShow.Instance.RoleShow(1);
            
        }
        else if (clickedObj.name == "UI_SelRole_Joe")
        {
            // Toggles between 0 and outfit 2; a value of 1 stays as it is. Role 2 is re-shown
            // afterwards.
            if (SaveDataManager.RoleClothers == 2)
            {
                SaveDataManager.RoleClothers = 0;
            }
            else if (SaveDataManager.RoleClothers == 0)
            { 
                SaveDataManager.RoleClothers = 2;        
            
            }
            UI_Menu_PreShow.Instance.RoleShow(2);//显示第二个角色

        }
        else if (clickedObj.name == "UI_SelRole_Change")
        {
            resetPetAndRole();
            // Alternates between the transformed preview of the selected role (with its sound) and
            // the normal preview; ChangeFlag tracks which one is showing.
            if (ChangeFlag == 0)
            {
                UI_Menu_PreShow.Instance.ShowRoleID = Linshi;
                AudioController.Instance.Play(SoundID.UI_RoleTransform,Linshi);
                UI_Menu_PreShow.Instance.RoleTransform(Linshi);
                ChangeFlag = 1;
            }
            else
            {
                UI_Menu_PreShow.Instance.RoleShow(Linshi);

                ChangeFlag = 0;
            }
        }
        // Final refresh after every click: reprices and redraws the level panel for the previewed
        // role, so a level-up just paid for is shown.
        GetLevelUpCoin(Linshi);
    }


    /// <summary>
    /// Re-shows the pet assigned to the currently chosen button slot and destroys one object tagged
    /// "Effect". FindGameObjectWithTag returns a single object, so only one effect is removed per
    /// call.
    /// </summary>
    public void resetPetAndRole()
    {
        int buttonPosID = SaveDataManager.CurrentChoseButton;
        int petID = SaveDataManager.getPetIDInPos(buttonPosID);
       
        UI_Menu_PreShow.Instance.PetShow(petID, buttonPosID);
        
        // The tag lookup runs twice, once for the null check and once for Destroy.
        if (GameObject.FindGameObjectWithTag("Effect") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("Effect"));  
        }
    }


    /// <summary>
    /// Prepares the screen each time it opens: previews the saved role and pet, hides part of the
    /// menu, draws the level panel, plays the role tweens, sets the name sprite and toggles, and
    /// may offer a gift.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        //选择角色界面过程中暂停角色做游戏中的变化
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        
        // The event sends 0 on opening, while the Use and Return buttons send 1 on leaving.
        UI_Menu_PreShow.Instance.RoleShow(SaveDataManager.CurrentRoleID);
        int buttonPosID = SaveDataManager.CurrentChoseButton;
        int petID = SaveDataManager.getPetIDInPos(buttonPosID);
 
        UI_Menu_PreShow.Instance.PetShow(petID, buttonPosID);

        // Hides part of the menu while this screen is open; OnHide sends true to restore it.
        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
        // Saved IDs above 100 are not one of the three panel roles, so the panel falls back to
        // role 1.
        if (SaveDataManager.CurrentRoleID > 100)
        {
            GetLevelUpCoin(1);
        }
        else
        {
            GetLevelUpCoin(SaveDataManager.CurrentRoleID);
        }
        // Tweens must run after the panel is drawn, and BtnUnlock is hidden afterwards, so the
        // screen always opens with the unlock button hidden even for a locked role.
        DefaultSelRole();
        Debuger.Log(SaveDataManager.CurrentRoleID);

        BtnUnlock.gameObject.active = false;



        // Re-arms the level-up button in case an earlier click left the flag cleared.
        BtnLevelFlag = true;

        if (SaveDataManager.CurrentRoleID == 1)
        {
            RoleName.spriteName = "UI_SelRole_GraceIcon";
        }
        else if (SaveDataManager.CurrentRoleID == 2)
        {
            RoleName.spriteName = "UI_SelRole_JoeIcon";

        }
        else if (SaveDataManager.CurrentRoleID == 3)
        {
            RoleName.spriteName = "UI_SelRole_AijiIcon";
        }



        // Checks only the toggle for the saved role and sets Linshi to match. IDs 100 and above
        // select role 1 instead; IDs 4–99 check nothing and leave Linshi as it was.
        if (SaveDataManager.CurrentRoleID < 100)
        {
            for (int i = 1; i < 4; i++)
            {
                if (SaveDataManager.CurrentRoleID == i)
                {
                    Linshi = SaveDataManager.CurrentRoleID;
                    roleshow[SaveDataManager.CurrentRoleID - 1].GetComponent<UIToggle>().isChecked = true;

                }
                else
                {

                    roleshow[i - 1].GetComponent<UIToggle>().isChecked = false;
                }
            }
        }
        else
        {
            Linshi = 1;
            roleshow[0].GetComponent<UIToggle>().isChecked = true;
            UI_Menu_PreShow.Instance.RoleShow(1);
        }

        //超值团队礼包
        if (SaveDataManager.getRoleLevel(3) < 1)
        {
            JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "人物界面超值礼包推送次数");
            // While role 3 is still locked (level below 1), every opening logs a push event and
            // shows the gift; the callback logs a response and, when b is true, a purchase.
            UI_Gift.Show("SuperValue", (b) =>
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "人物界面超值礼包反馈次数");
                if (b)
                {
                    JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "人物界面超值礼包购买次数");
                }
            });
        }
    }


    /// <summary>
    /// Restores the menu part hidden in OnShow.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
    }

    /// <summary>
    /// Refreshes the level panel for a role and returns the price of its next level. It resets
    /// IsLevelUp and IsCoin, writes the level to the label, and then parses that label back as the
    /// working level.
    /// </summary>
    public int GetLevelUpCoin(int currid)
    {
        IsLevelUp = true;
        IsCoin = true;
        // The level label is the source for every later comparison and for RoleProShow, so it must
        // stay a plain integer.
        CurrentLevel.text = RoleAssetmanager.Instance.GetRoleLevel(currid).ToString();
        int LevelCount = RoleAssetmanager.Instance.GetLevelUpper(currid);
        LVUpper.text = LevelCount.ToString();

        // Below the cap, the price and currency are computed. At or above the cap the button is
        // disabled and only the max marker is shown, which leaves LevelUpCoinCount at its previous
        // value.
        if (int.Parse(CurrentLevel.text.ToString()) < LevelCount)
        {
            SetRoleLevelUpNumber(currid, (int.Parse(CurrentLevel.text.ToString())));
            
        }
        else if (int.Parse(CurrentLevel.text.ToString()) >= LevelCount)
        {
            IsLevelUp = false;
            LevelCoin.gameObject.SetActive(false);
            RoleLvUpBtn.isEnabled = false;
            RoleLvUpLock.gameObject.SetActive(false);
            RoleLvUpMax.gameObject.SetActive(true);
            RoleLvUpSp.gameObject.SetActive(false);
            RoleLvUpTpye.gameObject.SetActive(false);
            
        }
        // A saved level of 0 overrides both states above: the lock icon is shown and the button
        // stays enabled so that a click reaches the unlock path. This check reads SaveDataManager,
        // while the level label comes from RoleAssetmanager.
        if (SaveDataManager.getRoleLevel(currid) == 0)
        {
            IsLevelUp = false;
            RoleLvUpBtn.isEnabled = true;
            LevelCoin.gameObject.SetActive(false);
            RoleLvUpLock.gameObject.SetActive(true);
            RoleLvUpMax.gameObject.SetActive(false);
            RoleLvUpSp.gameObject.SetActive(false);
            RoleLvUpTpye.gameObject.SetActive(false);

        }

        // The sliders are redrawn from the same parsed level, so they always match the level
        // label.
        RoleProShow(currid, int.Parse(CurrentLevel.text.ToString()));
        // This can be a stale price from an earlier role or level when the current role is capped
        // or its ID is outside 1–3.
        return LevelUpCoinCount;
    }

    /// <summary>
    /// Prices the next level of role petID (1–3) from its current level in three tiers, writes the
    /// price label and currency sprite, and sets IsCoin. The button is first enabled and all
    /// purchase visuals are switched on; an ID outside 1–3 changes only that visibility.
    /// </summary>
    public void SetRoleLevelUpNumber(int petID,int level)
    {
        RoleLvUpBtn.isEnabled = true;
        LevelCoin.gameObject.SetActive(true);
        RoleLvUpLock.gameObject.SetActive(false);
        RoleLvUpMax.gameObject.SetActive(false);
        RoleLvUpSp.gameObject.SetActive(true);
        RoleLvUpTpye.gameObject.SetActive(true);
        
        
        switch (petID)
        {
            case 1:    //荷官大妞
                {
                    // Levels 1–9 cost coins: 200 + 100 per level above 1, so level 1 costs 200 and
                    // level 9 costs 1000.
                    if (level >= 1 && level <= 9)
                    {
                        LevelUpCoinCount = 200 + (level - 1) * 100;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_coin";
                        
                        IsCoin = true;
                    }
                    else if (level > 9 && level <= 19)
                    {
                        // Levels 10–19 cost 1500 + 500 per level above 10, so level 19 costs 6000
                        // coins.
                        LevelUpCoinCount = 1500 + (level - 10) * 500;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_coin";
                        
                        IsCoin = true;
                    }

                    else
                    {
                        // Any other level, including 0, is priced in diamonds: 25 + 5 per level
                        // above 20, so level 20 costs 25 and level 25 costs 50.
                        LevelUpCoinCount = 25 + (level - 20) * 5;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_Diamond";

                        IsCoin = false;
                    }
                }
                break;
            case 2:    //智智龟
                {
                    // Role 2 tiers: 300 coins at level 1, rising by 150 to 1500 at level 9.
                    if (level >= 1 && level <= 9)
                    {
                        LevelUpCoinCount = 300 + (level - 1) * 150;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_coin";

                        IsCoin = true;
                    }
                    else if (level > 9 && level <= 19)
                    {
                        // Levels 10–19 cost 2000 + 1000 per level above 10, so level 19 costs
                        // 11000 coins.
                        LevelUpCoinCount = 2000 + (level - 10) * 1000;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_coin";
                        
                        IsCoin = true;
                    }

                    else
                    {
                        // Diamonds from level 20 on: 30 + 10 per level above 20, so level 22 costs
                        // 50.
                        LevelUpCoinCount = 30 + (level - 20) * 10;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_Diamond";

                        IsCoin = false;
                    }
                }
                break;
            case 3:
                {
                    if (level >= 1 && level <= 9)
                    {
                        // Role 3 tiers: 400 coins at level 1, rising by 200 to 2000 at level 9.
                        LevelUpCoinCount = 400 + (level - 1) * 200;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_coin";
                        
                        IsCoin = true;
                    }
                    else if (level > 9 && level <= 19)
                    {
                        // Levels 10–19 cost 3500 + 1500 per level above 10, so level 19 costs
                        // 17000 coins.
                        LevelUpCoinCount = 3500 + (level - 10) * 1500;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_coin";
                        IsCoin = true;
                    }

                    else
                    {
                        // Diamonds from level 20 on: 40 + 10 per level above 20.
                        LevelUpCoinCount = 40 + (level - 20) * 10;
                        LevelCoin.text = LevelUpCoinCount.ToString();
                        RoleLvUpTpye.spriteName = "UI_Menu_Diamond";

                        IsCoin = false;
                    }
                }
                break;

        }
    }

    /// <summary>
    /// Plays the position tween forward on the saved role's entry and reverses all the others, so
    /// the entry of the saved role is highlighted when the screen opens. IDs not matched by these
    /// checks move nothing.
    /// </summary>
    private void DefaultSelRole()
    {
        if (SaveDataManager.CurrentRoleID == 1)
        {
            roleshow[0].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 0)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }

        if (SaveDataManager.CurrentRoleID == 2)
        {
            roleshow[1].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 1)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        if (SaveDataManager.CurrentRoleID == 3)
        {
            roleshow[2].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 2)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
        if (SaveDataManager.CurrentRoleID == 4)
        {
            roleshow[1].GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < roleshow.Length; i++)
            {
                if (i != 3)
                {
                    roleshow[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
    }

    /// <summary>
    /// Applies the outcome of a purchase. A result of 0 is success: it credits the pack selected by
    /// coin, adds to the Recharge total, shows a tip, and broadcasts UpdataCoinData. Any other
    /// result shows a failure tip.
    /// </summary>
    public void UpdateCoin(int result)
    {

        // A coin value outside 0–7 still shows the success tip and broadcast but credits nothing.
        if(result == 0)
        {
            //金额
            if (coin == 0)
            {
                // Coin packs 0–3 add 8000, 20000, 28000 or 120000 coins, and add 4, 6, 9 or 29 to
                // Recharge respectively.
                SaveDataManager.CoinCount += 8000;
                SaveDataManager.Recharge += 4;
            }
            if (coin == 1)
            {
                SaveDataManager.CoinCount += 20000;
                SaveDataManager.Recharge += 6;
            }
            if (coin == 2)
            {
                SaveDataManager.CoinCount += 28000;	//根据计费点包含免费赠送的属性金币
                SaveDataManager.Recharge += 9;
            }
            if (coin == 3)
            {
                SaveDataManager.CoinCount += 120000;    //根据计费点包含免费赠送的
                SaveDataManager.Recharge += 29;
                // The largest coin pack is logged as a level-up shortfall purchase only while
                // IsLevelUp is true.
                if (IsLevelUp)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "人物升级不足购买");

                }
            }

            //钻石
            if (coin == 4)
            {
                // Diamond packs 4–7 add 40, 80, 140 or 580 diamonds, with the same Recharge steps
                // as the coin packs.
                SaveDataManager.DiamondCount += 40;
                SaveDataManager.Recharge += 4;
            }
            if (coin == 5)
            {
                SaveDataManager.DiamondCount += 80;
                SaveDataManager.Recharge += 6;
            }
            if (coin == 6)
            {
                SaveDataManager.DiamondCount += 140;
                SaveDataManager.Recharge += 9;
            }
            if (coin == 7)
            {
                SaveDataManager.DiamondCount += 580;    //根据计费点包含免费赠送的
                SaveDataManager.Recharge += 29;
                // The analytics label for the largest diamond pack depends on state: the level-up
                // label while IsLevelUp is true, otherwise a role-2 label or the level-up label
                // again for role 3.
                if (IsLevelUp)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "人物升级不足购买");

                }
                else if (Linshi == 2)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "人物界面购买智智龟");
                }
                else if (Linshi == 3)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "人物升级不足购买");
                }
            }
            // Broadcasting UpdataCoinData lets other screens refresh their balances after the
            // credit.
            UI_TipFrame_Alone.ShowTip("充值提示", "购买成功 !", null);
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        }
        else
        {
            // On failure the balances and Recharge are left unchanged.
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败,请重新尝试 !", null);
        }
    }
}
