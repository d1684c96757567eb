/*
 * Pet collection screen with two modes chosen by SaveDataManager.PetBoxEntranceID. With 0 it
 * browses every pet; any other value is used as the equip slot and only owned pets are listed.
 * OnShow fills the PetShows tiles from PetDataList and picks the first chosen tile.
 * SetPetPropertyBoard fills the detail panel for a 1-based list index, and the Sel button writes
 * the chosen pet into the entry slot or clears it. Tile i shows PetDataList[i], and click handling
 * expects its GameObject name to end in i + 1. ShowQualityStars serves both the tiles and the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;

public class UI_PetBox : UIBase
{
    /// <summary>
    /// Pet in the entry slot when the box opened: 0 in browse mode or for an empty slot. It is set
    /// only in OnShow.
    /// </summary>
    int CurrentUsingPetID;
    /// <summary>
    /// Pet shown on the detail panel and targeted by the Sel button.
    /// </summary>
    int ChosenPetID;

    public int EnterButtonID;

    public GameObject[] PetShows;
    public UISprite PetName;
    public GameObject[] QualityStars;
    private Dictionary<int, int> PetID_ChosenID_Map = new Dictionary<int, int>();
    public UILabel CurrentLevelLabel;
    public UISlider CurrentLevelSlider;
    public UILabel SkillNameLabel;
    public UILabel SkillDataLabel;
    public UILabel PetDescLabel;
    public UIButton EquipButton;
    public UILabel EquipButtonLabel;
    public UIScrollView PetScrollView;
    public UIScrollBar PetScrollBar;

    private List<PetData> PetDataList;
    private List<int> UsingPetIDList;
    /// <summary>
    /// Saved star positions for the panel and the first tile. ShowQualityStars moves stars back to
    /// these before shifting them, because its offsets add to the current position and would
    /// otherwise build up on every call.
    /// </summary>
    private List<Vector3> QualityStarPostions;
    private List<Vector3> QualityLittleStarPostions;
    protected override void Init()
    {
        base.Init();

        // Save slots 1 to 4 hold pet IDs, with 0 meaning empty; only non-zero IDs are collected.
        UsingPetIDList = new List<int>();
        for (int i = 1; i <= 4; i++)
		{
            int petID = SaveDataManager.getPetIDInPos(i);
            if (petID != 0)
            {
                UsingPetIDList.Add(petID);
            }
		}

        QualityLittleStarPostions = new List<Vector3>();
        // The first tile's star positions are reused for every tile, so all tiles are expected to
        // lay out their stars alike.
        UI_PetBox_Show mPetShow = PetShows[0].GetComponent<UI_PetBox_Show>();
        for (int i = 0; i < mPetShow.QualityStars.Length; i++)
        {
            QualityLittleStarPostions.Add(mPetShow.QualityStars[i].transform.localPosition);
        }
        QualityStarPostions = new List<Vector3>();
        for (int i = 0; i < QualityStars.Length; i++)
        {
            QualityStarPostions.Add(QualityStars[i].transform.localPosition);
        }
    }
    protected override void OnShow()
    {
        base.OnShow();
        UIManager.Instance.CloseUI("UI_TaskAndAchieve", false);

        UIManager.UIEventNotify(UIEventType.UISelPetPart, false);

        List<PetData> AllPetDataList = DataFileManager.Instance.GetData<PetData>("Pet");
        if (SaveDataManager.PetBoxEntranceID == 0)
        {
            //进入全部宠物 模式
            CurrentUsingPetID = 0;
            PetDataList = AllPetDataList;
        }
        else
        {
            //选择宠物 模式
            CurrentUsingPetID = SaveDataManager.getPetIDInPos(SaveDataManager.PetBoxEntranceID);

            // Keeps only pets with a non-zero level among IDs 1 to 16, taking pet n from
            // AllPetDataList[n − 1], so the Pet data is taken as ordered by ID from 1. If only
            // pets 2 and 7 have levels, the list holds those two in that order.
            PetDataList = new List<PetData>();
            for (int i = 1; i <= 16; i++)
            {
                int petLevel = SaveDataManager.getPetLevel(i);
                if (petLevel != 0)
                {
                    PetDataList.Add(AllPetDataList[i - 1]);
                }
            }
        }
        
        Debuger.Log("UI_PetBox PetDataList:" + PetDataList.Count);


        // selectIndex is the 1-based PetDataList position handed to SetPetPropertyBoard; it stays
        // 1 when no listed pet matches CurrentUsingPetID. The loop indexes 16 tiles and hides
        // those beyond the list.
        int selectIndex = 1;
        for (int i = 0; i < 16; i++)
        {
            if (i < PetDataList.Count)
            {
                PetData mPetData = PetDataList[i];
                PetShows[i].active = true;
                UI_PetBox_Show mPetShow = PetShows[i].GetComponent<UI_PetBox_Show>();

                int currentLevel = SaveDataManager.getPetLevel(mPetData.ID);
                // Level 0 means not owned, which only browse mode can list; it shows as "LV 1"
                // with the lock visible.
                mPetShow.CurrentLevelLabel.text = "LV " + (currentLevel == 0 ? "1" : currentLevel.ToString());
                mPetShow.PetIcon.spriteName = "UI_PetIcon_" + mPetData.ID;
                UI_PetBox.ShowQualityStars(mPetData.Quality, mPetShow.QualityStars, QualityLittleStarPostions);
                mPetShow.PetLock.active = currentLevel > 0 ?  false: true; 
                mPetShow.SelectTag.active = mPetData.ID == CurrentUsingPetID ? true : false;

                // In browse mode or for an empty slot, the first tile is highlighted by scaling
                // its lights to 1 and the rest to 0. Otherwise the tile holding CurrentUsingPetID
                // is highlighted and gets SelectStatus true. If that pet is PetDataList[2],
                // selectIndex becomes 3.
                if (CurrentUsingPetID == 0)
                {
                    if (i == 0)
                    {
                        selectIndex = 1;
                        ChosenPetID = mPetData.ID;
                        mPetShow.ForgroundLight.transform.localScale = new Vector3(1, 1, 1);
                        mPetShow.BackgroundLight.transform.localScale = new Vector3(1, 1, 1);
                        mPetShow.SelectStatus = false;
                    }
                    else
                    {
                        mPetShow.ForgroundLight.transform.localScale = new Vector3(0, 0, 0);
                        mPetShow.BackgroundLight.transform.localScale = new Vector3(0, 0, 0);
                        mPetShow.SelectStatus = false;
                    }
                }
                else
                {
                    if (mPetData.ID == CurrentUsingPetID)
                    {
                        selectIndex = i + 1;
                        ChosenPetID = mPetData.ID;
                        mPetShow.ForgroundLight.transform.localScale = new Vector3(1, 1, 1);
                        mPetShow.BackgroundLight.transform.localScale = new Vector3(1, 1, 1);
                        mPetShow.SelectStatus = true;
                    }
                    else
                    {
                        mPetShow.ForgroundLight.transform.localScale = new Vector3(0, 0, 0);
                        mPetShow.BackgroundLight.transform.localScale = new Vector3(0, 0, 0);
                        mPetShow.SelectStatus = false;
                    }

                }

                Debuger.Log("i = " + i + " PetID = " + mPetData.ID +" CurrentUsingPetID = " + CurrentUsingPetID + " BOOL = " + isPetIDInUsing(mPetData.ID) );

                // PetUsingTag marks a pet equipped in another slot; the entry slot's own pet gets
                // SelectTag instead.
                if (isPetIDInUsing(mPetData.ID) && CurrentUsingPetID != mPetData.ID)
                {
                    mPetShow.PetUsingTag.active = true;
                }
                else
                {
                    mPetShow.PetUsingTag.active = false;
                }
            }
            else
            {
                PetShows[i].active = false;
            }
        }

        SetPetPropertyBoard(selectIndex);

    }

    protected override void OnHide()
    {
        base.OnHide();
        
        UIManager.UIEventNotify(UIEventType.UISelPetPart, true);
    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        Debuger.Log("OnClickEventEntry:" + clickedObj.name);

        if (clickedObj.name == "UI_PetBox_Button_Return")
        {
            // Resets the scroll bar to 0 before hiding.
            PetScrollBar.value = 0;
            Hide();
        }
        else if (clickedObj.name.IndexOf("UI_PetBox_Show") != -1)
        {
            // The name suffix gives the 1-based index: "UI_PetBox_Show3" leaves "3", which selects
            // PetDataList[2]. A non-numeric suffix makes int.Parse throw.
            int petListIndex = int.Parse(clickedObj.name.Remove(0, "UI_PetBox_Show".Length));

            ChosenPetID = PetDataList[petListIndex - 1].ID;

            Debuger.Log("OnClickEventEntry Button Index:" + ChosenPetID);

            for (int i = 0; i < PetShows.Length; i++)
            {
                UI_PetBox_Show mPetShow = PetShows[i].GetComponent<UI_PetBox_Show>();
                if (i + 1 == petListIndex)
                {
                    // SetPetPropertyBoard runs right after and recomputes the equip button's label
                    // and visibility from CurrentUsingPetID and ChosenPetID, so that call decides
                    // what shows. Every other tile gets SelectStatus true and its highlight tweens
                    // reversed.
                    if (isPetIDInUsing(ChosenPetID) == true)//如果该Index是使用中的
                    {
                        if (ChosenPetID == CurrentUsingPetID)//如果是当前装备的宠物，设置为放弃
                        {
                            EquipButton.active = true;
                            EquipButtonLabel.text = "放 弃";
                            mPetShow.SelectStatus = true; 
                        }
                        else
                        {
                            EquipButton.active = false;
                        }
                    }
                    else//如果所选宠物并没有被装备则设置为使用
                    {
                        EquipButton.active = true;
                        EquipButtonLabel.text = "使 用";
                        mPetShow.SelectStatus = false;
                    }
                }
                else
                {
                    mPetShow.SelectStatus = true;
                    mPetShow.ForgroundLight.GetComponent<TweenScale>().PlayReverse();
                    mPetShow.BackgroundLight.GetComponent<TweenScale>().PlayReverse();
                }
                // Runs once per tile with the same index, so the panel ends on the clicked pet.
                SetPetPropertyBoard(petListIndex);
            }
        }
        else if (clickedObj.name == "UI_PetBox_Button_Sel")
        {
            // The FindIndex position in PetDataList is also the tile index. SelectStatus true
            // means the tile's pet counts as equipped in the entry slot, so the click clears that
            // slot to 0; otherwise ChosenPetID is written there. CurrentUsingPetID does not change
            // here, so later panel updates still compare against the pet in the slot at opening
            // time.
            UI_PetBox_Show mPetShow = PetShows[PetDataList.FindIndex(p => p.ID == ChosenPetID)].GetComponent<UI_PetBox_Show>();
            int PetBoxEntranceID = SaveDataManager.PetBoxEntranceID;

            mPetShow.SelectTag.active = true;

            Debuger.Log("Item SelectStatus:" + mPetShow.SelectStatus + " ChosenPetID:" + ChosenPetID);

            if (mPetShow.SelectStatus == true)
            {
                mPetShow.SelectStatus = false;
                EquipButtonLabel.text = "使 用";

                mPetShow.SelectTag.GetComponent<TweenScale>().PlayReverse();
                mPetShow.SelectTag.active = false;
                
                SaveDataManager.setPetIDInPos(PetBoxEntranceID, 0);
            }
            else
            {
                mPetShow.SelectStatus = true;
                EquipButtonLabel.text = "放 弃";
                mPetShow.SelectTag.GetComponent<TweenScale>().PlayForward();
                SaveDataManager.setPetIDInPos(PetBoxEntranceID, ChosenPetID);
            }

            // Plays the chosen tile's SelectTag tween forward and reverses it on every other tile.
            for (int i = 0; i < PetShows.Length; i++)
            {
                UI_PetBox_Show mPetShowTemp = PetShows[i].GetComponent<UI_PetBox_Show>();
                if (mPetShowTemp == mPetShow)
                {
                    mPetShowTemp.SelectTag.GetComponent<TweenScale>().PlayForward();

                }
                else
                {
                    mPetShowTemp.SelectTag.GetComponent<TweenScale>().PlayReverse();
                }
            }
        }
    }

    /// <summary>
    /// petListIndex is 1-based. The slider gets level ÷ MaxLevel as a float: level 3 of 10 gives
    /// 0.3, where integer division would give 0. The label reads "Max" at MaxLevel. The equip
    /// button is hidden in browse mode and when the chosen pet sits in another slot. It reads "放 弃"
    /// when the chosen pet is the slot's opening pet, and "使 用" otherwise.
    /// </summary>
    private void SetPetPropertyBoard(int petListIndex)
    {
        if (PetDataList != null && PetDataList.Count > 0)
        {
            Debuger.Log("PetDataList Count= " + PetDataList.Count);

            PetData mPetData = PetDataList[petListIndex - 1];

            int currentLevel = SaveDataManager.getPetLevel(mPetData.ID);


            Debuger.Log("Pet ID = " + mPetData.ID + " Name = " + mPetData.Name + " SkillName = " + mPetData.SkillName);

            {
                PetName.spriteName = "UI_PetName_" + mPetData.ID;//宠物名字
                UI_PetBox.ShowQualityStars(mPetData.Quality, QualityStars, QualityStarPostions);
                CurrentLevelLabel.text = "LV " + (currentLevel == mPetData.MaxLevel ? "Max" : currentLevel.ToString());
                float value = currentLevel / (float)mPetData.MaxLevel;
                CurrentLevelSlider.value = value;
                CurrentLevelSlider.GetComponent<UISlider>().value = value;
                SkillNameLabel.text = mPetData.SkillName;
                SkillDataLabel.text = UI_SelPet.GetSkillDataDesc(mPetData.ID, mPetData.SkillType, currentLevel, mPetData.SkillBaseData);
                PetDescLabel.text = mPetData.PetDesc;

                Debuger.Log("CurrentUsingPetID = " + CurrentUsingPetID +" ChosenPetID = " + ChosenPetID);

                EquipButtonLabel.text = CurrentUsingPetID == ChosenPetID ? "放 弃" : "使 用";
                Debuger.Log("PetBoxEntranceID = " + SaveDataManager.PetBoxEntranceID );

                if (SaveDataManager.PetBoxEntranceID == 0 || (isPetIDInUsing(ChosenPetID) &&  CurrentUsingPetID != ChosenPetID  ))//进入全部宠物 模式
                {
                    EquipButton.active = false;

                }
                else
                {

                    EquipButton.active = true;
                }
            }
        }
        else
        {
            Debuger.LogError("Get PetDataList Error !!!");
        }
    }
    /// <summary>
    /// First activates every star and moves it back to StarPostions. Quality 1 then keeps only
    /// index 2. Quality 2 keeps 1 and 3 and moves them toward each other by half a star width.
    /// Quality 3 keeps 1 to 3. Quality 4 hides index 4 and moves 0 to 3 right by half a width. Any
    /// other value leaves all stars shown. A 30-pixel star gives a 15 shift, and 31 also gives 15
    /// by integer division. StarPostions needs one entry per star.
    /// </summary>
    public static void ShowQualityStars(int Quality, GameObject[] Stars, List<Vector3> StarPostions)
    {
        int starIconWidth = Stars[0].GetComponent<UISprite>().width;
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].active = true;
            Stars[i].transform.localPosition = StarPostions[i];
        }

        switch (Quality)
        {
            case 1:
                for (int i = 0; i < Stars.Length; i++)
                {
                    if (i == 2)
                    {
                        Stars[i].active = true;

					}
                    else
                    {
                        Stars[i].active = false;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < Stars.Length; i++)
                {
                    if (i == 1 )
                    {
                        Stars[i].active = true;
                        Vector3 Position = Stars[i].transform.localPosition;

                        Stars[i].transform.localPosition = new Vector3(Position.x + starIconWidth / 2, Position.y, Position.z);
					}
					else if(i==3)
					{
                        Stars[i].active = true;
                        Vector3 Position = Stars[i].transform.localPosition;
                        Stars[i].transform.localPosition = new Vector3(Position.x - starIconWidth / 2, Position.y, Position.z);
                    }
					else
					{
                        Stars[i].active = false;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < Stars.Length; i++)
                {
                    if (i == 1 || i == 2 || i == 3)
                    {
                        Stars[i].active = true;
                    }
                    else
                    {
                        Stars[i].active = false;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < Stars.Length; i++)
                {
                    if (i == 4)
                    {
                        Stars[i].active = false;
                    }
                    else
                    {
                        Stars[i].active = true;
                        Vector3 Position = Stars[i].transform.localPosition;
                        Stars[i].transform.localPosition = new Vector3(Position.x + starIconWidth / 2, Position.y, Position.z);
                    }
                }
                break;
            case 5:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads the save slots on every call; 0 is never reported as in use, so empty slots never
    /// match.
    /// </summary>
    private bool isPetIDInUsing(int petID)
    {
        bool result = false;

        for (int i = 1; i <= 4; i++)
        {
            int posPetID = SaveDataManager.getPetIDInPos(i);
            if (petID != 0 && petID == posPetID)
            {
                result = true;
                break;
            }
        }

        return result;
    }


}

/// <summary>
/// References to one tile's parts. UI_PetBox uses SelectStatus as the tile's equipped flag when
/// toggling with the Sel button.
/// </summary>
public class UI_PetBox_Show : MonoBehaviour
{
    public bool SelectStatus = false;
    public GameObject[] QualityStars;
    public UILabel CurrentLevelLabel;
    public GameObject ForgroundLight;
    public GameObject BackgroundLight;
    public GameObject SelectTag;
    public UISprite PetIcon;
    public UISprite PetLock;
    public UISprite PetUsingTag;
    
    private List<Vector3> QualityStarPostions;
    void Start()
    {
    }

    void Update()
    {
    }

    void Awake()
    {
    }

    public void OnDoButtonClick()
    {

    }
}
