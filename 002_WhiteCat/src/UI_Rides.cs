/*
 * Runs the mount selection screen. OnShow marks the saved ride, places the panel, swaps the menu
 * for the settings panel, shows the saved mount's preview and details, and copies its ID into
 * currentSelID. Clicking Balloon or Dragon only previews ride 1 or 2. UseButton saves the
 * previewed ride if it is ride 1 or unlocked and moves the CurrentSel marker, and UnLockButton
 * asks MountAssetManager to unlock it and redraws the details. RideButtons and RideYellows are
 * indexed by ride ID minus one, and OnHide brings the menu back.
 */
using UnityEngine;
using GameCommon;

public class UI_Rides : UIBase 
{
    public UIButton[] RideButtons;
    public UIButton[] RideYellows;
    public UIGrid StarCount;
    public UILabel RideSkillOne;
    public UILabel RideSkillTwo;
    public UILabel RideDetails;
    public UIButton UnlockButton;
    public UILabel UnlockProgress;
    public UILabel IsUnlock;
    
    /// <summary>
    /// The previewed ride, which can differ from SaveDataManager.CurrentRideID until UseButton is
    /// pressed.
    /// </summary>
    private int currentSelID;

    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
        GetCurrentRide();
        gameObject.transform.localPosition = new Vector3(250, 25, 0);
        UIManager.Instance.CloseUI("UI_Menu");
        UIManager.Instance.ShowUI("UI_Set");
        UI_Menu_PreShow.Instance.DesCurrentRole();
        UI_Menu_PreShow.Instance.DesCurrentPet();
        UI_Menu_PreShow.Instance.MountShow(SaveDataManager.CurrentRideID,1);

        ShowRideDetails(SaveDataManager.CurrentRideID);
        currentSelID = SaveDataManager.CurrentRideID;
    }

    public override void OnClickEventEntry(GameObject clickedObj)//点击的按钮
    {
        if (clickedObj.name == "ReturnButton")//返回
        {
            Hide();

        }
        else if (clickedObj.name == "Balloon")//热气球
        {
            currentSelID = 1;
            UI_Menu_PreShow.Instance.MountShow(currentSelID, 1);
            ShowRideDetails(currentSelID);
        }
        else if (clickedObj.name == "Dragon")//巨龙
        {
            currentSelID = 2;
            UI_Menu_PreShow.Instance.MountShow(currentSelID, 1);
            ShowRideDetails(currentSelID);
        }
        else if (clickedObj.name == "UseButton")//使用
        {
            // Ride 1 is saved without an unlock check.
            if (currentSelID == 1)
            {
                SaveDataManager.CurrentRideID = 1;
                // Only the marker at index 0 stays active.
                for (int i = 0; i < RideButtons.Length; i++)
                {
                    if (i == 0)
                    {
                        RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(true);
                    }
                    else
                    {
                        RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(false);
                    }
                }
            }
            else if (currentSelID == 2)
            {
                if (MountAssetManager.Instance.IsUnlocked(currentSelID))
                {
                    SaveDataManager.CurrentRideID = 2;

                    for (int i = 0; i < RideButtons.Length; i++)
                    {
                        if (i == 1)
                        {
                            RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(true);
                        }
                        else
                        {
                            RideButtons[i].transform.FindChild("CurrentSel").gameObject.SetActive(false);
                        }
                    }

                }
                else
                {
                    // Shows a tip instead of saving while ride 2 is still locked.
                    UI_TipFrame.ShowTip("温馨提示", "还没有解锁,请解锁后再使用",null);   
                }
               
            }



        }
        else if (clickedObj.name == "UnLockButton")//解锁
        {

            MountAssetManager.Instance.UnlockEntry(currentSelID);
            // Redraws so the lock label and progress text reflect the unlock result.
            ShowRideDetails(currentSelID);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        UIManager.Instance.ShowUI("UI_Menu");
        for (int i = 0; i < RideButtons.Length; i++)
        {
            // Cleared so the next GetCurrentRide sets startsActive on the saved ride alone.
            RideButtons[i].GetComponent<UIToggle>().startsActive = false;
        }
    }


    public void GetCurrentRide()
    {
        // Ride IDs start at 1, so ID 2 maps to button index 1. The same index picks the one yellow
        // highlight left active.
        int rideIndex = SaveDataManager.CurrentRideID - 1;
        RideButtons[rideIndex].GetComponent<UIToggle>().startsActive= true;
        RideButtons[rideIndex].transform.FindChild("CurrentSel").gameObject.SetActive(true);
        for (int i = 0; i < RideYellows.Length; i++)
        {
            if (i == rideIndex)
            {
                RideYellows[i].gameObject.SetActive(true);
            }
            else
            {
                RideYellows[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowRideDetails(int id)
    {
        ShowStar(id);
        ShowLocked(id);
        ShowSkill(id);
        ShowDesc(id);
    }

    public void ShowStar(int id)
    {
        // Hides five stars first, so the grid needs at least five children.
        for (int i = 0; i < 5; i++)
        {
            StarCount.GetChild(i).gameObject.SetActive(false);
        }

        // Shifts the grid 22 units left for each star beyond the first, so 3 stars sit at x = -44.
        // Counts outside 1 to 5 keep the previous position.
        switch (MountAssetManager.Instance.GetMountStar(id))
        {
            case 1:
                StarCount.transform.localPosition = new Vector3(0, 1, 0);
                break;
            case 2:
                StarCount.transform.localPosition = new Vector3(-22, 1, 0);
                break;
            case 3:
                StarCount.transform.localPosition = new Vector3(-44, 1, 0);
                break;
            case 4:
                StarCount.transform.localPosition = new Vector3(-66, 1, 0);
                break;
            case 5:
                StarCount.transform.localPosition = new Vector3(-88, 1, 0);
                break;
            default:
                break;
                
        }
        for (int i = 0; i < MountAssetManager.Instance.GetMountStar(id); i++)
        {
            StarCount.GetChild(i).gameObject.SetActive(true);
            // Asks the grid to lay out its newly active children again.
            StarCount.repositionNow = true;
        }
    }

    public void ShowLocked(int id)
    {
        if (MountAssetManager.Instance.IsUnlocked(id))
        {
            UnlockProgress.text = string.Empty;
            IsUnlock.text = "已解锁";
            // Unlocked rides centre the status text; locked ones raise it by 12 to leave room for
            // the progress text.
            IsUnlock.transform.localPosition = Vector3.zero;
        }
        else
        {

            UnlockProgress.text = MountAssetManager.Instance.GetUnlockCondition(id);
            IsUnlock.text = "解锁";
            IsUnlock.transform.localPosition = new Vector3(0,12 , 0);
        }
        
    }

    public void ShowSkill(int id)
    {
        RideSkillOne.text = string.Empty;
        RideSkillTwo.text = string.Empty;
        // Expects at least two skill entries. All shows a placeholder, FlyTakeCoin shows its
        // description, and any other type leaves the label empty.
        switch (MountAssetManager.Instance.GetMountSkill(id)[0])
        {
            case MountData.eMountSkillType.All:
                RideSkillOne.text = "暂无";
                break;
            case MountData.eMountSkillType.FlyTakeCoin:
                RideSkillOne.text = "飞行时吸取金币";
                break;
            default:
                break;
        }
        switch (MountAssetManager.Instance.GetMountSkill(id)[1])
        {
            case MountData.eMountSkillType.All:
                RideSkillTwo.text = "暂无";
                break;
            case MountData.eMountSkillType.FlyTakeCoin:
                RideSkillTwo.text = "飞行时吸取金币";
                break;
            default:
                break;
        }
    }

    public void ShowDesc(int id)
    {
        RideDetails.text = MountAssetManager.Instance.GetMountDetails(id);
    }
}
