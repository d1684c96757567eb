/*
 * Runs the pet selection screen. It tracks which of four slot buttons is chosen and which pet ID
 * that slot holds, fills the property board from the pet table loaded in Init, and lets the player
 * unlock, level up or equip that pet. The chosen slot and pet ID come from OnShow, a slot click or
 * an OnEvent refresh, and flow into SetPetPropertyBoard. That method reads the saved level and
 * gets its numbers from the static helpers GetAddDataNew, GetNextAddDataNew, GetSkillDataDescNew,
 * GetLevelUpType and GetLevelUpNumber. Pet IDs index the table at ID-1, and ID 0 marks an empty
 * slot. When an upgrade cannot be afforded, the coin and isLvUp fields record the context so that
 * UpdateCoin can report the result of the buy prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;
using System;
public class UI_SelPet : UIBase {
	public UISprite PetName;
	/// <summary>
	/// ShowQualityStars places star i at QualityStarPostions[i], so this array can hold at most
	/// five stars.
	/// </summary>
	public GameObject[] QualityStars;

    public UILabel CurrentLevelLabel;
    public UISlider CurrentLevelSlider;
    public UILabel SkillNameLabel;//技能名称
    public UILabel SkillDataLabel;//技能数据描述
    public UILabel PetDescLabel;//宠物描述
    public UISlider CurrentScoreSlider;
    public UISlider CurrentGoldSlider;

    public UILabel PetLvUpBtnLabel;
    public UISprite PetLvUpTpye;
    public UISprite PetLvUpSp;
    public UISprite PetLvUpLock;
    public UISprite PetLvUpMax;
    public UIButton PetLvUpBtn;

	
	public GameObject UI_SelPet_Menu;
	public GameObject UI_SelPet_Properties;

	public UIButton[] PetBlankBtns;
	public UIButton[] PetSelectBtns;
    public UIButton[] PetChangeBtns;

	public UISprite BtnUnlock;
	public UISprite BtnUse;
	public UILabel UnlockCoin;
	public UISprite PaytypeSprite;

	/// <summary>
	/// Static, so the instance board and the static GetSkillData(int) share one table. It is filled
	/// only in Init, so GetSkillData(int) returns 0 until some instance has initialised.
	/// </summary>
	private static List<PetData> PetDataList;
	//总共有的3个位置上，CurrentChosenID范围 1~3
	private int CurrentChosenID = 1;
	//每个CurrentChosenID号码对应着自己唯一的CurrentChosenPetID
	private int CurrentChosenPetID;
    /// <summary>
    /// Purchase package code read by UpdateCoin. The level-up path sets 3 when coins run short and
    /// 7 when diamonds run short. UpdateCoin treats 0–2 and 4–6 as direct currency grants.
    /// </summary>
    private int coin;
    /// <summary>
    /// True only while upgrading an already unlocked pet. UpdateCoin checks it first to choose the
    /// analytics label for a purchase.
    /// </summary>
    private bool isLvUp;

    /// <summary>
    /// Base local positions for five stars, 40 units apart on x at y 180. ShowQualityStars resets
    /// to these before it shifts any star.
    /// </summary>
    private static Vector3[] QualityStarPostions = new Vector3[]{new Vector3(-85f, 180f, 0f),new Vector3(-45f, 180f, 0f),new Vector3(-5f, 180f, 0f),new Vector3(35f, 180f, 0f),new Vector3(75f, 180f, 0f)};
    //1级宠物升级权重，修改这个值会影响每个等级下宠物效果提升变化
    static float[] PetLvUpWeight = new float[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, };
	/// <summary>
	/// Registers OnEvent for both event types, seeds CurrentChosenPetID from saved slot 1, then
	/// reloads the shared static table. Every Init replaces the list.
	/// </summary>
	protected override void Init ()
	{
		base.Init ();

		// Both event types go to one handler, which branches on eventType.
		UIManager.RegisterUIEventHander (UIEventType.UISelPetPart, OnEvent);
		UIManager.RegisterUIEventHander (UIEventType.UnlockPet,OnEvent);

		CurrentChosenPetID = SaveDataManager.getPetIDInPos(1);
		PetDataList = DataFileManager.Instance.GetData<PetData>("Pet");//初始化宠物数据
        Debuger.Log("UI+SelPet: PetDataList: Length:" + PetDataList.Count);
    }

    /// <summary>
    /// UnlockPet marks the current pet unlocked. Any other registered event treats parma as a
    /// boolean string that shows or hides the menu and properties panels. On show, it refreshes the
    /// slot named by PetBoxEntranceID.
    /// </summary>
    private void OnEvent(UIEventType eventType,object parma)
	{
		if(eventType == UIEventType.UnlockPet)
		{
			BtnUnlock.gameObject.active = false;
			BtnUse.gameObject.active = true;
			// Level 1 is the unlocked state. Level 0 means locked everywhere in this class, so
			// writing 1 here changes the board from the lock icon to the upgrade cost.
			SaveDataManager.setPetLevel(CurrentChosenPetID,1);
			SetPetPropertyBoard(CurrentChosenPetID);

            // Once pet 3 has any level, status 1 stops OnShow from offering the Super gift again.
            // OnShow requires status 0 and pet 3 below level 1.
            if (SaveDataManager.getPetLevel(3) > 0)
            {
                SaveDataManager.Gift_Super_Status = 1;
            }
        }
		else
		{
			// bool.Parse ignores case, but parma must read "True" or "False" (with optional
			// surrounding whitespace), or it throws FormatException before either panel changes.
			UI_SelPet_Menu.active = bool.Parse(parma.ToString());
			UI_SelPet_Properties.active = bool.Parse(parma.ToString());
			//显示主界面时，将当前数据刷新到界面
			if(bool.Parse(parma.ToString()) == true)
			{
				// The PetBox button stores 0 here, so the slot refresh below runs only when the
				// box was opened from a specific slot (1–4).
				int PositionID = SaveDataManager.PetBoxEntranceID;
				int PetID = SaveDataManager.getPetIDInPos(PositionID);

				Debuger.Log("UISelPet OnEvent:petID = " + PetID);
				Debuger.Log("UISelPet OnEvent:positionID = " + PositionID);
				Debuger.Log("UISelPet OnEvent:PetBlankBtns = " + PetBlankBtns.Length);


				if(PositionID != 0)
				{
					// The button's GameObject is reached through the UIButton component's active
					// property; only a visible slot button gets its sprites rewritten.
					if(PetSelectBtns[PositionID-1].active == true)
					{
						// Child sprites are matched by name. For example, PetID 2 gives
						// "UI_PetIcon_2" and "UI_PetName_2" and clears the empty placeholder.
						// OnShow and slot clicks later parse the pet ID back out of the name
						// sprite, so this naming must stay in step with those parsers.
						UISprite[] sps = PetSelectBtns[PositionID-1].GetComponentsInChildren<UISprite>();
						foreach(UISprite sp in sps)
						{
							if (sp.name == "UI_SelPet_Button_PetIcon")
							{
								sp.spriteName = PetID == 0?string.Empty:("UI_PetIcon_" + PetID);
							}
							else if (sp.name == "UI_SelPet_Button_PetName")
							{
								sp.spriteName = PetID == 0?string.Empty:("UI_PetName_" + PetID);
							}
							else if (sp.name == "UI_SelPet_Button_Empty")
							{
								sp.spriteName = PetID == 0 ? "UI_SelPet_Empty" : string.Empty;
							}
						}
					}
					// Refreshes the board even when PetID is 0, which clears it.
					SetPetPropertyBoard(PetID);
					// The old follow model in this slot is destroyed first so that the slot never
					// holds two models. FollowPets is indexed by PositionID-1.
					if(UI_Menu_PreShow.Instance.FollowPets[PositionID - 1] != null)
					{
						//取消原来跟随的宠物
						Destroy(UI_Menu_PreShow.Instance.FollowPets[PositionID-1]);
					}
					// An empty slot (PetID 0) keeps no follow model after the destroy above.
					if(PetID != 0)
					{
						//显示新的宠物
						UI_Menu_PreShow.Instance.FollowPets[PositionID-1] = PetAssetManager.CreatPet(PetAssetManager.Instance.GetPetModel(PetID), 16);
						// The preview component is added to the new model before it is centred for
						// this slot.
						UI_Menu_PreShow.Instance.FollowPets[PositionID-1].AddComponent<UI_Menu_Preview>();
						UI_Menu_PreShow.Instance.SetPetToCenter(PositionID);
					}
				}
			 }
			}
		}
	
	/// <summary>
	/// Hides the main menu part, pauses role audio with argument 0, clears the role and mount
	/// previews, then works out the selected slot from button state.
	/// </summary>
	protected override void OnShow ()
	{
		base.OnShow ();

        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn,0);
        UIManager.UIEventNotify(UIEventType.UIMenuPart,false);
		UI_Menu_PreShow.Instance.DesCurrentRole();
		UI_Menu_PreShow.Instance.DesCurrentMount();
		int chosenButtonNum = 0;
		// A disabled select button marks the selected slot. For example, if button 2 is the first
		// disabled one, chosenButtonNum becomes 2. If none is disabled, it stays 0 and falls back
		// to slot 1 below.
		for (int i = 0; i < PetSelectBtns.Length; i ++ ) 
		{
			if(PetSelectBtns[i].isEnabled == false)
			{
				chosenButtonNum = i+1;
				break;
			}
		}
		chosenButtonNum = ( chosenButtonNum == 0) ? 1 : chosenButtonNum;
        Debuger.Log("Current Pet Position：" + chosenButtonNum);
		// Button 1 is re-enabled unless slot 1 is the choice. The chosen button is then disabled,
		// which keeps the disabled-means-selected state that this loop and slot clicks rely on.
		PetSelectBtns[0].isEnabled = (chosenButtonNum == 1) ? false : true;
		PetSelectBtns[chosenButtonNum-1].isEnabled = false;
		// Tweens the chosen slot button and its change button forward to show the selection.
		PetSelectBtns[chosenButtonNum-1].GetComponent<TweenPosition>().PlayForward();
        PetChangeBtns[chosenButtonNum - 1].GetComponent<TweenScale>().PlayForward();

        // Recovers the pet ID from the name sprite by stripping the prefix. "UI_PetName_3" gives 3
        // and an empty sprite gives 0. Any other sprite name makes int.Parse throw.
        string spriteName = PetSelectBtns[chosenButtonNum-1].transform.FindChild("UI_SelPet_Button_PetName").GetComponent<UISprite>().spriteName;
        int currntIDFromSprite = spriteName == string.Empty ? 0 : int.Parse(spriteName.Remove(0, "UI_PetName_".Length));

        CurrentChosenID = chosenButtonNum;
        CurrentChosenPetID = currntIDFromSprite;
			//get pet level
			if(SaveDataManager.getPetLevel(CurrentChosenPetID) == 0)
			{
				// Level 0 (locked) shows the unlock button. This runs before the board refresh so
				// that the slot 1 case below can override it.
				BtnUnlock.gameObject.active = true;
			}
			else
			{
				BtnUnlock.gameObject.active = false;
			}

			SetPetPropertyBoard(CurrentChosenPetID);
			//首次教学需要解锁炸弹怪
			if(CurrentChosenID == 1 && SaveDataManager.getPetLevel(1) == 0)
			{
				// When slot 1 is chosen and saved pet 1 is locked, the unlock button is shown with
				// a coin price of 2000. This matches the slot 1 price in the click handler, which
				// the Unlock branch later parses from these widgets.
				BtnUnlock.gameObject.active = true;
				PaytypeSprite.spriteName = "UI_Menu_coin";
				UnlockCoin.text = "2000";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
			// Shows the selected pet, then centres the chosen slot's preview and destroys the
			// other three. The loop is fixed at four slots.
			UI_Menu_PreShow.Instance.PetShow(CurrentChosenPetID, CurrentChosenID);
			for(int i=1;i<=4;i++)
			{
				if(chosenButtonNum == i)
				{
					UI_Menu_PreShow.Instance.SetPetToCenter(i);
				}
				else
				{
                    UI_Menu_PreShow.Instance.DesCurrentPet(i);
                }
			}

        // Offers the Super gift on every open until Gift_Super_Status becomes nonzero or pet 3 is
        // unlocked. The callback logs a feedback event and, when b is true, a purchase event.
        if (SaveDataManager.Gift_Super_Status == 0 && SaveDataManager.getPetLevel(3) < 1)
        {
            JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "宠物界面超级礼包推送次数");
            UI_Gift.Show("Super", (b) => {
                JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "宠物界面超级礼包反馈次数");
                if (b)
                {
                    JavaCommunication.Instance.OnTDEvent("推送效果", "界面推送", "宠物界面超级礼包购买次数");
                }
            });
        }
    }


	/// <summary>
	/// Restores the main menu part and destroys all four slot previews that OnShow or clicks
	/// created.
	/// </summary>
	protected override void OnHide ()
	{
		base.OnHide ();
        UIManager.UIEventNotify(UIEventType.UIMenuPart,true);
		for(int i=1;i<=4;i++)
		{
			UI_Menu_PreShow.Instance.DesCurrentPet(i);
		}

	}

	/// <summary>
	/// Dispatches on the clicked object's name, checked in order. The exact matches for PetBox and
	/// PetDraw must stay ahead of the IndexOf("UI_SelPet_Button_Pet") test, because both names
	/// contain that text and would otherwise be parsed as slot buttons.
	/// </summary>
	public override void OnClickEventEntry(GameObject clickedObj)
	{
        // Every click, including unmatched names, plays the button sound first.
        AudioController.Instance.Play(SoundID.UI_ButtonClick, false);
        if (clickedObj.name == "UI_SelPet_Button_Return")
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            this.Hide ();
            UIManager.Instance.ShowUI("UI_Menu", null);
		}
		else if (clickedObj.name == "UI_SelPet_Button_PetBox")
		{
			// 0 tells OnEvent to skip the slot refresh when the box is closed.
			SaveDataManager.PetBoxEntranceID = 0;
			UIManager.Instance.ShowUI("UI_PetBox", null);
		}
		else if (clickedObj.name == "UI_SelPet_Button_PetDraw")
		{
			UIManager.Instance.ShowUI("UI_PetDraw", null);
		}
		else if(clickedObj.name.IndexOf("UI_SelPet_Button_Pet") != -1)
		{//底部按键中4个宠物按键1~4中的任何一个宠物按键
			string spriteName = clickedObj.transform.FindChild("UI_SelPet_Button_PetName").GetComponent<UISprite>().spriteName;


			// The name sprite gives the pet and the button name gives the slot. For example,
			// "UI_SelPet_Button_Pet2" showing "UI_PetName_4" gives slot 2 and pet 4.
			int currntIDFromSprite = spriteName == string.Empty ? 0 : int.Parse(spriteName.Remove(0, "UI_PetName_".Length));


			int currentIDFromName = int.Parse(clickedObj.name.Remove(0, "UI_SelPet_Button_Pet".Length));


            //点击以后重置宠物盒子入口，会导致无法建宠物跃迁动画
            SaveDataManager.PetBoxEntranceID = currentIDFromName;
            // Disables only the clicked button and enables the rest, which is the state OnShow
            // reads back to find the selection.
            for (int i = 0; i < PetSelectBtns.Length;i++ )
			{
				if(currentIDFromName == i+1)
				{
					PetSelectBtns[i].isEnabled = false;
				}
				else
				{
					PetSelectBtns[i].isEnabled = true;
				}

               
			}
        
            CurrentChosenPetID = currntIDFromSprite;
			CurrentChosenID = currentIDFromName;
			SetPetPropertyBoard(CurrentChosenPetID);
			// Shows the slot's pet, then centres that slot's preview and destroys the other three,
			// as OnShow does.
			UI_Menu_PreShow.Instance.PetShow(currntIDFromSprite, currentIDFromName);

			for (int i = 1; i <= 4; i++)
            {
                if (currentIDFromName == i)
                {
                    UI_Menu_PreShow.Instance.SetPetToCenter(i);
                }
                else
                {
                    UI_Menu_PreShow.Instance.DesCurrentPet(i);
                }
            }

            // Unlock price for a locked pet in each slot: slot 1 costs 2000 coins, slot 2 costs
            // 180 diamonds, slot 3 costs 300 diamonds and slot 4 costs 120000 coins. The currency
            // sprite name and label text written here are what the Unlock and LvUp handlers parse
            // to charge the player.
            int plst = SaveDataManager.getPetLevel(CurrentChosenPetID);
            if (CurrentChosenID == 1 && plst == 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_coin";
                UnlockCoin.text = "2000";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else if (CurrentChosenID == 2 && plst == 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_Diamond";
                UnlockCoin.text = "180";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else if (CurrentChosenID == 3 && plst == 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_Diamond";
                UnlockCoin.text = "300";
                BtnUnlock.GetComponentInChildren<UISprite>().gameObject.active = true;
            }
            else if (CurrentChosenID == 4 && plst == 0)
            {
                BtnUnlock.gameObject.active = true;
                PaytypeSprite.spriteName = "UI_Menu_coin";
                UnlockCoin.text = "120000";
                // The slot 4 branch sets active on the child UISprite component, where the other
                // branches set it on that component's gameObject.
                BtnUnlock.GetComponentInChildren<UISprite>().active = true;
            }
            else
            {
                // An unlocked pet in any slot hides the unlock button.
                BtnUnlock.gameObject.active = false;
            }

        }
        else if (clickedObj.name == "UI_SelPet_Unlock")
        {
            // Currency comes from the sprite name (1 for coins, 2 for diamonds passed to
            // GameFlow.Pay) and the amount from the label. When Pay returns false, the level and
            // buttons stay as they were.
            isLvUp = false;
            if (PaytypeSprite.spriteName == "UI_Menu_coin")
            {
                if (GameFlow.Pay(1, int.Parse(UnlockCoin.text), 1)) {
                    BtnUnlock.gameObject.active = false;
                    BtnUse.gameObject.active = true;
                    SaveDataManager.setPetLevel(CurrentChosenPetID, 1);
                    SetPetPropertyBoard(CurrentChosenPetID);
                } else {
                
                }
            }
            else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
            {
                if (GameFlow.Pay(2, int.Parse(UnlockCoin.text), 1)) {
                    BtnUnlock.gameObject.active = false;
                    BtnUse.gameObject.active = true;
                    SaveDataManager.setPetLevel(CurrentChosenPetID, 1);
                    SetPetPropertyBoard(CurrentChosenPetID);
                } else {

                }
            }

            // Unlocking pet 3 by any route marks the Super gift as done.
            if (SaveDataManager.getPetLevel(3) > 0)
            {
                SaveDataManager.Gift_Super_Status = 1;
            }
        }
        else if (clickedObj.name == "UI_SelPet_Use")
        {
            // Saves CurrentChosenPetID into the chosen slot, whether or not the pet is unlocked
            // and including 0 for an empty slot. It records the slot, then closes this screen and
            // returns to the menu.
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            SaveDataManager.setPetIDInPos(CurrentChosenID, CurrentChosenPetID);
            SaveDataManager.CurrentChoseButton = CurrentChosenID;

			UIManager.Instance.CloseUI ("UI_SelPet", false);
			UIManager.Instance.ShowUI("UI_Menu", null);
		}
		else if (clickedObj.name.IndexOf("UI_SelPet_Button_ChangePet") != -1)
		{
			// Passes the slot number as the box entrance so that OnEvent refreshes that slot when
			// the box hides this screen's panels again.
			int currentIDFromName = int.Parse(clickedObj.name.Remove(0, "UI_SelPet_Button_ChangePet".Length));

			SaveDataManager.PetBoxEntranceID = currentIDFromName;
			
			UIManager.Instance.ShowUI("UI_PetBox", null);
		}
		else if (clickedObj.name.IndexOf("UI_SelPet_Button_Blank") != -1)
		{//未装配的宠物位置
			int currentIDFromName = int.Parse(clickedObj.name.Remove(0, "UI_SelPet_Button_Blank".Length));
			// Only blank slots 1 and 2 open the box. A click on any other blank slot does nothing.
			if(currentIDFromName == 1 || currentIDFromName == 2)
			{//3号空位不准许点击
				SaveDataManager.PetBoxEntranceID = currentIDFromName;
				UIManager.Instance.ShowUI("UI_PetBox", null);
			}


		}
		else if(clickedObj.name == "UI_SelPet_Button_LvUp")
		{

            // The upgrade button doubles as an unlock button for a locked pet, since
            // SetPetPropertyBoard shows the lock icon at level 0. That case repeats the Unlock
            // flow with the same parsed price.
            int level = SaveDataManager.getPetLevel(CurrentChosenPetID);
            if (level == 0)
            {
                isLvUp = false;
                if (PaytypeSprite.spriteName == "UI_Menu_coin")
                {
                    if (GameFlow.Pay(1, int.Parse(UnlockCoin.text), 1)) {
                        BtnUnlock.gameObject.active = false;
                        BtnUse.gameObject.active = true;
                        SaveDataManager.setPetLevel(CurrentChosenPetID, 1);
                        SetPetPropertyBoard(CurrentChosenPetID);
                    } else {

                    }
                }
                else if (PaytypeSprite.spriteName == "UI_Menu_Diamond")
                {
                    if (GameFlow.Pay(2, int.Parse(UnlockCoin.text), 1)) {
                        BtnUnlock.gameObject.active = false;
                        BtnUse.gameObject.active = true;
                        SaveDataManager.setPetLevel(CurrentChosenPetID, 1);
                        SetPetPropertyBoard(CurrentChosenPetID);
                    } else {

                    }
                }

                if (SaveDataManager.getPetLevel(3) > 0)
                {
                    SaveDataManager.Gift_Super_Status = 1;
                }
            }
            else
            {
                isLvUp = true;
                // For example, pet 2 at level 5 pays in coins (levels 1–14) and costs 300 + 4 ×
                // 150 = 900. The task event fires, the coins are deducted, and the level becomes
                // 6.
                var type = GetLevelUpType(level);
                var num = GetLevelUpNumber(CurrentChosenPetID, level);
                if (type == LevelUpType.Coin) {
                    if (SaveDataManager.CoinCount >= num) {
                        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.LevelUp, CurrentChosenPetID);
                        SaveDataManager.CoinCount -= num;
                        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                        SaveDataManager.setPetLevel(CurrentChosenPetID, level + 1);
                        SetPetPropertyBoard(CurrentChosenPetID);
                    } else {
                        // With too few coins, code 3 goes to UpdateCoin through the prompt. For
                        // code 3, UpdateCoin adds no currency; it logs an event and shows the
                        // success tip.
                        coin = 3;
                        UI_BuyPrompt.Show("Coin", delegate (bool bb) {
                            if (bb) {
                                UpdateCoin(0);
                            } else {
                                UpdateCoin(1);
                            }
                        });
                    }
                } else {
                    // Levels outside 1–14 pay in diamonds. The flow matches the coin branch, and
                    // code 7 is recorded when funds run short.
                    if (SaveDataManager.DiamondCount >= num) {
                        GlobalEvent.NotifySpecial(TaskData.eTaskConditionType.LevelUp, CurrentChosenPetID);
                        SaveDataManager.DiamondCount -= num;
                        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                        SaveDataManager.setPetLevel(CurrentChosenPetID, level + 1);
                        SetPetPropertyBoard(CurrentChosenPetID);
                    } else {
                        coin = 7;

                        UI_BuyPrompt.Show("Diamond", delegate (bool bb) {
                            if (bb) {
                                UpdateCoin(0);
                            } else {
                                UpdateCoin(1);
                            }
                        });
                    }
                }
            }
        }
    }

	//以下函数更新UI_SelPet硬信息
/// <summary>
/// 更新宠物属性版面
/// </summary>
	private void SetPetPropertyBoard(int PetID)
	{
		// Fills the board for PetID, clears it for 0, and logs an error when the table is missing.
		// The row is taken at PetID-1, so table order must match pet IDs.
		if(PetDataList != null && PetDataList.Count > 0 )
		{
            Debuger.Log("PetDataList Count= "+PetDataList.Count+" PetID="+PetID);
			if(PetID != 0)
			{
				PetData pet = PetDataList[PetID-1];
                Debuger.Log("Pet ID = " + pet.ID + " Name = " + pet.Name + " SkillName = " + pet.SkillName);

				int currentPetLevel = SaveDataManager.getPetLevel(pet.ID);


				// oldLevel keeps the real saved level so that a locked pet shows the lock icon,
				// while every displayed figure uses at least level 1.
				int oldLevel = currentPetLevel;
				currentPetLevel = (currentPetLevel == 0)? 1 : currentPetLevel;

                //宠物ui信息更新
                if (PetDataList != null && PetDataList.Count > 0)
{
    PetName.spriteName = "UI_PetName_" + PetID;
    ShowQualityStars(pet.Quality);
    // Given, say, MaxLevel 30 and level 3, the label reads "LV 3", the slider is 0.1 and the value
    // label reads "3/30". At MaxLevel or above, the label shows "Max".
    CurrentLevelLabel.text = "LV " + (currentPetLevel >= pet.MaxLevel ? "Max" : (currentPetLevel.ToString()));
                    float sliderValue = (float)(currentPetLevel) / (float)(pet.MaxLevel);
                    CurrentLevelSlider.value = sliderValue;
                    CurrentLevelSlider.GetComponent<UISlider>().value = sliderValue;
                    CurrentLevelSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = currentPetLevel + "/" + pet.MaxLevel;
                    Debuger.Log("Pet: SkillType :" + pet.SkillType );
                    SkillNameLabel.text = pet.SkillName;
                    SkillDataLabel.text = GetSkillDataDescNew(PetID, currentPetLevel, pet.MaxLevel, pet.SkillDesc);
                    CurrentScoreSlider.value = sliderValue;
                    CurrentScoreSlider.GetComponent<UISlider>().value = sliderValue;
                    // The score and gold sliders share the level fraction and the same percentage.
                    // For example, pet 3 at level 4 shows 10 + 3 × 1.5 = 14.5, so "14.5%", with
                    // "+1.5%" next.
                    CurrentScoreSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = GetAddDataNew(PetID, currentPetLevel).ToString() + "%";
                    CurrentScoreSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = GetNextAddDataNew(PetID, currentPetLevel, pet.MaxLevel);
                    CurrentGoldSlider.value = sliderValue;
                    CurrentGoldSlider.GetComponent<UISlider>().value = sliderValue;
                    CurrentGoldSlider.transform.FindChild("ValueLabel").GetComponent<UILabel>().text = GetAddDataNew(PetID, currentPetLevel).ToString() + "%";
                    CurrentGoldSlider.transform.FindChild("AddLabel").GetComponent<UILabel>().text = GetNextAddDataNew(PetID, currentPetLevel, pet.MaxLevel);
                    PetLvUpBtn.active = true;
    // The upgrade button has three states: maxed (disabled, max icon), locked (lock icon, clicking
    // unlocks) and upgradeable (cost and currency icon).
    if (currentPetLevel >= pet.MaxLevel)
    {
        PetLvUpBtn.isEnabled = false;
PetLvUpMax.gameObject.SetActive(true);
        PetLvUpLock.gameObject.SetActive(false);
        PetLvUpSp.gameObject.SetActive(false);
        PetLvUpTpye.gameObject.SetActive(false);
        PetLvUpBtnLabel.gameObject.SetActive(false);
    }
    else
    {
        if (oldLevel == 0)
        {
            PetLvUpBtn.isEnabled = true;
            isLvUp = false;
            PetLvUpMax.gameObject.SetActive(false);
            PetLvUpLock.gameObject.SetActive(true);
            PetLvUpSp.gameObject.SetActive(false);
            PetLvUpTpye.gameObject.SetActive(false);
            PetLvUpBtnLabel.gameObject.SetActive(false);
        }
        else
        {
            PetLvUpBtn.isEnabled = true;
            PetLvUpMax.gameObject.SetActive(false);
            PetLvUpLock.gameObject.SetActive(false);
            PetLvUpSp.gameObject.SetActive(true);
            PetLvUpTpye.gameObject.SetActive(true);
            PetLvUpBtnLabel.gameObject.SetActive(true);
            // The cost uses currentPetLevel, which equals the saved level when the pet is
            // unlocked, so the shown price matches what the LvUp handler charges.
            PetLvUpBtnLabel.text = GetLevelUpNumber(PetID, currentPetLevel).ToString();
            PetLvUpTpye.spriteName = GetLevelUpType(currentPetLevel) == LevelUpType.Coin ? "UI_Menu_coin" : "UI_Menu_Diamond";

        }

    }
	
	PetDescLabel.text = pet.PetDesc;
}
                
			}
			else
			{
				// The empty slot state clears the text, hides every star and the upgrade button.
				// The sliders keep their previous values.
				PetName.spriteName = string.Empty;
				ShowQualityStars(0);
				CurrentLevelLabel.text = "LV 0";
				SkillNameLabel.text = string.Empty;
				SkillDataLabel.text = string.Empty;
                PetLvUpBtn.active = false;
                PetDescLabel.text = string.Empty;
			}
		}
		else
		{
            Debuger.LogError("Get PetDataList Error !!!");
        }
		   
	}
	/// <summary>
	/// 获取新的宠物技能描述文本
	/// </summary>
	/// <returns>The skill data desc new.</returns>
	/// <param name="petID">Pet I.</param>
	/// <param name="petLevel">Pet level.</param>
	/// <param name="maxLevel">Max level.</param>
	/// <param name="skillDesc">Skill desc.</param>
	public static string GetSkillDataDescNew(int petID, int petLevel, int maxLevel, string skillDesc)
	{
		// Builds an interval text: a base interval that drops by one second per level, plus the
		// next value below max. For example, pet 2 at level 5 with MaxLevel 30 gives 45 - 4 = 41
		// and 40 next. Pet 1 returns an empty string. IDs outside 1–4 get only the opening and
		// closing words.
		string skillData = "每隔";
		int skillDataNum = 0;//当前技能数值
		int skillNextDataNum = 0;//下一级宠物技能数值
		switch (petID)
		{
			case 1:
                //进攻型伙伴
                skillData = string.Empty;
                return skillData;
			case 2:
                petLevel = ((petLevel == 0)? 1: petLevel);//如果还没解锁宠物，那么显示1级的属性变化
				skillDataNum = 45 - ((petLevel -1) * 1);
				if(petLevel < maxLevel)
				{
					skillNextDataNum = skillDataNum - 1;
					skillData = skillData + skillDataNum.ToString() + "(下一级" + skillNextDataNum.ToString() + ")秒";
				}
				else
				{
					skillData = skillData + skillDataNum.ToString() + "秒";
				}

			    break;
			case 3:
				petLevel = ((petLevel == 0)? 1: petLevel);//如果还没解锁宠物，那么显示1级的属性变化
				skillDataNum = 50 - ((petLevel -1) * 1);
				if(petLevel < maxLevel)
				{
					skillNextDataNum = skillDataNum - 1;
					skillData = skillData + skillDataNum.ToString() + "(下一级" + skillNextDataNum.ToString() + ")秒";
				}
				else
				{
					skillData = skillData + skillDataNum.ToString() + "秒";
				}

			    break;
			case 4:
				petLevel = ((petLevel == 0)? 1: petLevel);//如果还没解锁宠物，那么显示1级的属性变化
				skillDataNum = 50 - ((petLevel -1) * 1);
				if(petLevel < maxLevel)
				{
					skillNextDataNum = skillDataNum - 1;
					skillData = skillData + skillDataNum.ToString() + "(下一级" + skillNextDataNum.ToString() + ")秒";
				}
				else
				{
					skillData = skillData + skillDataNum.ToString() + "秒";
				}

			    break;
		}
		skillData = skillData + "一次";
		return skillData;
	}

	/// <summary>
	/// 无条件当前技能效果数值
	/// </summary>
	/// <returns>The add data new.</returns>
	/// <param name="petID">Pet I.</param>
	/// <param name="petLevel">Pet level.</param>
	public static double GetAddDataNew(int petID, int petLevel)
	{
		// Linear effect percentage, with level 0 shown as level 1. For example, pet 1 at level 1
		// gives 5 and pet 4 at level 6 gives 10 + 5 × 2 = 20. Unknown IDs give 0.
		double addData = 0f;
		switch (petID)
		{
		case 1:
            petLevel = ((petLevel == 0)? 1: petLevel);
            addData = 5d + (((double)petLevel - 1) * 1d);
			break;
		case 2:
                petLevel = ((petLevel == 0) ? 1 : petLevel);
                addData = 5d + (((double)petLevel - 1) * 1.5d);
			break;
		case 3:
                petLevel = ((petLevel == 0) ? 1 : petLevel);
                addData = 10d + (((double)petLevel - 1) * 1.5d);
			break;
		case 4:
                petLevel = ((petLevel == 0) ? 1 : petLevel);
                addData = 10d + (((double)petLevel - 1) * 2d);
			break;
		}
		return addData;
	}

	/// <summary>
	/// 下一级宠物技能效果数值
	/// </summary>
	/// <returns>The next add data new.</returns>
	/// <param name="petID">Pet I.</param>
	/// <param name="petLevel">Pet level.</param>
	/// <param name="maxLevel">Max level.</param>
	public static string GetNextAddDataNew(int petID, int petLevel, int maxLevel)
	{
		// Increments match the slopes in GetAddDataNew: 1, 1.5, 1.5 and 2 for pets 1–4. At max it
		// returns "--", and unknown IDs give an empty string.
		string addData = string.Empty;
		switch (petID)
			{
			case 1:
				if(petLevel < maxLevel)
				{
					addData = "+1%";
				}
				else
				{
					return "--";
				}
				break;
			case 2:
				if(petLevel < maxLevel)
				{
					addData = "+1.5%";
				}
				else
				{
					return "--";
				}
				break;
			case 3:
				if(petLevel < maxLevel)
				{
					addData = "+1.5%";
				}
				else
				{
					return "--";
				}
				break;
			case 4:
				if(petLevel < maxLevel)
				{
					addData = "+2%";
				}
				else
				{
					return "--";
				}
				break;
			}
		return addData;
	}

	void ShowQualityStars(int Quality)
	{
		// Half the sprite width uses integer division, so a width of 31 shifts by 15.
		int spWidth = QualityStars[0].GetComponent<UISprite>().width;
		// Every star is reset to active and to its base position first. The shifts below add to
		// the current position, so without this reset repeated calls would drift further each
		// time.
		for(int i = 0; i < QualityStars.Length; i++)
		{
			QualityStars[i].active = true;
			QualityStars[i].transform.localPosition = QualityStarPostions[i];

		}
		
		
		// Quality 1 shows the middle star. Quality 2 shows stars 1 and 3 pulled inward by half a
		// width. Quality 3 shows stars 1–3. Quality 4 shows stars 0–3 shifted right by half a
		// width to stay centred. Quality 5 and any other value leave all five shown.
		switch (Quality)
		{
			case	0:
				for(int starNum = 0; starNum < QualityStars.Length; starNum++)
				{
					QualityStars[starNum].active =  false;
				}
				break;
			case	1:
				for(int starNum = 0; starNum < QualityStars.Length; starNum++)
				{
					if(starNum == 2)
					{
						QualityStars[starNum].active =  true;
					}
					else
					{
						QualityStars[starNum].active =  false;
					}
				}
				break;
			case	2:
				for(int starNum = 0; starNum < QualityStars.Length; starNum++)
				{
					if(starNum == 1)
					{
						QualityStars[starNum].active =  true;
						Vector3 currentPositin = QualityStars[starNum].transform.localPosition;
						QualityStars[starNum].transform.localPosition = new Vector3(currentPositin.x + spWidth / 2, currentPositin.y , currentPositin.z);
					}
					else if(starNum == 3)
					{
						QualityStars[starNum].active =  true;
						Vector3 currentPositin = QualityStars[starNum].transform.localPosition;
						QualityStars[starNum].transform.localPosition = new Vector3(currentPositin.x - spWidth / 2, currentPositin.y , currentPositin.z);
					}
					else
					{
						QualityStars[starNum].active =  false;
					}
				}
				break;
			case	3:
				for(int starNum = 0; starNum < QualityStars.Length; starNum++)
				{
					if(starNum == 1 || starNum == 2 || starNum == 3)
					{
						QualityStars[starNum].active =  true;
					}
					else
					{
						QualityStars[starNum].active =  false;
					}
				}
				break;
			case	4:
				for(int starNum = 0; starNum < QualityStars.Length; starNum++)
				{
					if(starNum == 4)
					{
						QualityStars[starNum].active =  false;
					}
					else
					{
						QualityStars[starNum].active =  true;
						Vector3 currentPositin = QualityStars[starNum].transform.localPosition;
						QualityStars[starNum].transform.localPosition = new Vector3(currentPositin.x + spWidth / 2, currentPositin.y , currentPositin.z);
					}
				}
				break;
			case	5:break;
		}
	}

	///<summary>
	///获取宠物技能数据描述
	///</summary>
	public static string GetSkillDataDesc(int petID, PetSkillType type, int petLevel, float skillBaseData)
	{
		string skillData;
		// Turns the value from GetSkillData into text by skill type. For example, a coin bonus of
		// 0.15 formats as "15.00%", and interval skills print the raw seconds.
		float skill = GetSkillData(petID, type, petLevel, skillBaseData);
		switch (type)
		{
			case	PetSkillType.CoinAddtion:
				skillData = "结算金币增加" + string.Format("{0:f2}", skill * 100) + "%";
				break;
			case	PetSkillType.ScoreAddtion:
				skillData = "结算积分增加" + string.Format("{0:f2}", skill * 100) + "%";
				break;
			case	PetSkillType.GoldConverter:
			case	PetSkillType.FullScreenClearMonster:
			case	PetSkillType.ProduceCopperCoin:
			case	PetSkillType.ProduceShield:
			case	PetSkillType.ProduceMagnet:
			case	PetSkillType.ProduceDiamon:
			case	PetSkillType.ProduceSilverCoin:
			case	PetSkillType.ProduceGoldCoin:
				skillData = "每隔" + skill + "秒一次";
				break;
			case	PetSkillType.ProduceRandom:
				skillData = "一定几率产生";
				break;
			case	PetSkillType.StartSprint:
				skillData = "开局" + skill * 100 + "%机率加速";
				break;
			
			case	PetSkillType.MakeMasterRevive:
				skillData = "死亡" + skill * 100 + "%机率复活";
				break;
			case	PetSkillType.MakeMasterGlide:
				skillData = "为猫女提供滑翔";
				break;
			default:
				skillData = string.Empty;
				break;

		}
		return skillData;
	}

	///<summary>
	///获取宠物技能数据
	///</summary>
	public static float GetSkillData(int petID)
	{
		// Returns 0 when the table is not loaded.
		if(PetDataList != null && PetDataList.Count > 0)
		{
			PetData pet = PetDataList[petID-1];
			return GetSkillData(pet);
		}
		return 0;
	}
	public static float GetSkillData(PetData petData)
	{
		// Uses the saved level, so a locked pet (level 0) yields its base data unchanged.
		return GetSkillData(petData.ID, petData.SkillType, SaveDataManager.getPetLevel(petData.ID), petData.SkillBaseData);
	}

	public static float GetSkillData(int petID, PetSkillType type, int petLevel, float skillBaseData)
	{
		float skillData;
		// The weight is indexed by petID-1. The table has sixteen entries, all 1.
		float lvUpWeight = PetLvUpWeight[petID - 1] ;
		switch (type)
		{
		case	PetSkillType.CoinAddtion:
				// Percentage skills grow by 0.01 per level. For example, base 0.05 at level 3
				// gives 0.08. Interval skills instead drop one second per level, so base 30 at
				// level 3 gives 27. Glide returns -1 and unknown types return 0.
				skillData = skillBaseData + lvUpWeight * petLevel * 0.01f;
				break;
		case	PetSkillType.ScoreAddtion:
				skillData = skillBaseData + lvUpWeight * petLevel * 0.01f;
				break;
		case	PetSkillType.GoldConverter:
		case	PetSkillType.FullScreenClearMonster:
		case	PetSkillType.ProduceCopperCoin:
		case	PetSkillType.ProduceShield:
		case	PetSkillType.ProduceMagnet:
		case	PetSkillType.ProduceDiamon:
		case	PetSkillType.ProduceSilverCoin:
		case	PetSkillType.ProduceGoldCoin:
				skillData = skillBaseData - lvUpWeight * petLevel * 1;
				break;
		case	PetSkillType.StartSprint:
		case	PetSkillType.MakeMasterRevive:
		case	PetSkillType.ProduceRandom:
				skillData = skillBaseData + lvUpWeight * petLevel * 0.01f;
				break;
		case	PetSkillType.MakeMasterGlide:
				skillData = -1;
				break;
		default:
				skillData = 0;
				break;
		}

		return skillData;
	}
	///<summary>
	///获取宠物升级资源类型
	///<param name="level">当前宠物技能等级，取值1~15</param>
	///</summary>
	public static LevelUpType GetLevelUpType(int level)
	{
		// Levels 1–14 cost coins. Every other value, including 0 and 15 or more, costs diamonds.
		if(level >= 1 && level <= 14)
			return LevelUpType.Coin;
		else
			return LevelUpType.Diamond;
	}

	///<summary>
	///获取宠物升级资源数量
	///<param name="level">当前宠物技能等级，取值0~14</param>
	///</summary>
	public static int GetLevelUpNumber(int petID, int level)
	{
		// Tiered cost for upgrading from a level. For pet 1, level 9 costs 200 + 8 × 100 = 1000,
		// level 10 costs 1500, and level 15 costs 20 diamonds. Callers pass levels of at least 1;
		// unknown IDs return 0.
		switch (petID)
		{
		case 1:
            if (level >= 1 && level <= 9)
			    return 200 + (level - 1) * 100;
			else if(level > 9 && level <= 14)
				return 1500 + (level - 10) * 500;
			else
				return 20 + (level - 15) * 10;
		case 2:
			if (level >= 1 && level <= 9)
				return 300 + (level - 1) * 150;
			else if(level > 9 && level <= 14)
				return 2000 + (level - 10) * 500;
			else
				return 30 + (level - 15) * 15;
		case 3:
			if (level >= 1 && level <= 9)
				return 400 + (level - 1) * 200;
			else if(level > 9 && level <= 14)
				return 3000 + (level - 10) * 1000;
			else
				return 40 + (level - 15) * 20;
		case 4:
			if (level >= 1 && level <= 9)
				return 500 + (level - 1) * 500;
			else if(level > 9 && level <= 14)
				return 6000 + (level - 10) * 1500;
			else
				return 50 + (level - 15) * 30;
			default:
				return 0;
		}
	}

	/// <summary>
	/// 获取已解锁宠物数量
	/// </summary>
	/// <returns>The pets un lock number.</returns>
	public static int GetPetsUnLockNum()
	{
		// Counts pets 1–4 whose saved level is above 0, which is the unlocked state.
		int unlockNum = 0;
		for (int i = 1; i < 5; i++) 
		{
			int petLevel = SaveDataManager.getPetLevel(i);
			if(petLevel > 0)
			{
				unlockNum++;
			}
		}
		return unlockNum;
	}

	/// <summary>
	/// 获取满级宠物的数量
	/// </summary>
	/// <returns>The pets lv max number.</returns>
	public static int GetPetsLvMaxNum()
	{
		// Counts pets 1–4 at saved level 30 or more. The fixed threshold does not read
		// PetData.MaxLevel.
		int maxLvNum = 0;
		for (int i = 1; i < 5; i++) 
		{
			int petLevel = SaveDataManager.getPetLevel(i);
			if(petLevel >= 30)
			{
				maxLvNum++;
			}
		}
		return maxLvNum;
	}


	/// <summary>
	/// Result 0 is a successful purchase. The coin code chosen before the prompt picks the package:
	/// codes 0–2 and 4–6 add coins or diamonds plus a Recharge amount, while codes 3 and 7 log one
	/// analytics event, picked by isLvUp and then by pet ID. Success then shows a tip and
	/// broadcasts a currency refresh; any other result shows only the failure tip.
	/// </summary>
	public void UpdateCoin(int result)
	{
		if (result == 0)
		{
			if (coin == 0)
			{
				SaveDataManager.CoinCount += 8000 ;// 金币数量增加
				SaveDataManager.Recharge += 4;  //累计充值无尽模式
			}
			else if (coin == 1)
			{
				SaveDataManager.CoinCount += 20000 ;// 金币数量增加
				SaveDataManager.Recharge += 6;//累计充值无尽模式
			}
			else if (coin == 2)
			{
				SaveDataManager.CoinCount += 28000 ;// 金币数量增加
				SaveDataManager.Recharge += 9;//累计充值无尽模式
			}
			else if (coin == 3)
			{
                if (isLvUp)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "宠物升级不足购买");
                }
                else if (CurrentChosenPetID == 1)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "宠物界面购买机械鸟");
				}
				else if (CurrentChosenPetID == 2)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "宠物界面购买飞天猪");
				}
				else if (CurrentChosenPetID == 3)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "宠物界面购买安吉拉");
				}
				else if (CurrentChosenPetID == 4)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元金币购买次数", "宠物界面购买魔龙");
				}			
			}
			else if (coin == 4)
			{
				SaveDataManager.DiamondCount += 40 ;// 钻石数量增加
				SaveDataManager.Recharge += 4;//累计充值无尽模式
			}
			else if (coin == 5)
			{
				SaveDataManager.DiamondCount += 80 ;// 钻石数量增加
				SaveDataManager.Recharge += 6;//累计充值无尽模式
			}
			else if (coin == 6)
			{
				SaveDataManager.DiamondCount += 140 ;// 钻石数量增加
				SaveDataManager.Recharge += 9;//累计充值无尽模式
			}
			else if (coin == 7)
			{
                if (isLvUp)
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "宠物升级不足购买");
                }                
				else if (CurrentChosenPetID == 1)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "宠物界面购买机械鸟");
				}
				else if (CurrentChosenPetID == 2)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "宠物界面购买飞天猪");
				}
				else if (CurrentChosenPetID == 3)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "宠物界面购买安吉拉");
				}
				else if (CurrentChosenPetID == 4)
				{
					JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "宠物界面购买魔龙");
				}			
			}
            UI_TipFrame_Alone.ShowTip("充值提示", "购买成功 !", null);
            UIManager.UIEventNotify(UIEventType.UpdataCoinData,true);
		}
		else
		{
			UI_TipFrame_Alone.ShowTip("充值提示", "充值失败,请重新尝试 !", null);
		}
	}
}
