/*
 * Runs the pre-run preparation screen. OnShow opens the rank loading panel, refreshes the coin
 * display, closes settings, builds the item grid from ItemsAssetManageer on first use and writes
 * the owned counts. The Go button resets revive and arena state, clears endless-mode
 * invincibility, switches the game flow to RunReady and sends play-count analytics. Return goes
 * back to the menu, and Up and Down step the scroll bar by 0.2. The item array is static so
 * UI_ReadyItems can call UpdatePros after a random-item roll; Init must size it before InsItems or
 * UpdatePros runs.
 */
using UnityEngine;
using GameCommon;

public class UI_Ready : UIBase 
{
    //滚动栏
    public UIScrollBar ScrollValue ;
    //道具价格
    private int ProPrices;

    //道具标签
    private GameObject ProGrid;
    /// <summary>
    /// Shared across instances; index i holds the cell for item i of ItemsAssetManageer.GetItems().
    /// </summary>
    static GameObject[] griditems ;
    //人物头像
    public GameObject PlayerIcon;
    //初始化地图与过场小人位置
    public UISprite MapBg;
    public UILabel Mapprogress;

    /// <summary>
    /// 响应按钮
    /// </summary>
    /// <param name="clickedObj"></param>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        //播放按钮声音
        AudioController.Instance.Play(SoundID.UI_ButtonClick, false);
        if (clickedObj.name == "UI_Ready_Go")
        {
            // Sends 1 here, while OnShow sends 0 for the same event type.
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            SaveDataManager.FitRobotRivive = 0;
            (GameFlow.Instance.GetState((long)GameState.EndlessMode) as G_EndlessMode).invincible = false;
            GameFlow.Instance.SetState((long)GameState.RunReady);
            SaveDataManager.GameArenaTag = 0;
            //关闭通货显示界面
            UIManager.Instance.CloseUI("UI_Coin");

            // Click counts up to 10 each get their own numbered label. For example, a stored count
            // of 10 becomes 11 and is still logged by number, and every later click uses the
            // 10-plus label.
            if (SaveDataManager.ClickGoTimes <= 10)
            {
                SaveDataManager.ClickGoTimes++;
                //记录点击GO的时间次数
                JavaCommunication.Instance.OnTDEvent("游戏情况", "游戏局数", "开始" + SaveDataManager.ClickGoTimes + "局游戏");
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("游戏情况", "游戏局数", "开始10局以上游戏");
                SaveDataManager.ClickGoTimes++;
            }
            // Logs the current role ID together with the pet ID in the chosen slot.
            JavaCommunication.Instance.OnTDEvent("所带任务宠物组合", "人物 - 宠物", SaveDataManager.CurrentRoleID + " - " + SaveDataManager.getPetIDInPos(SaveDataManager.CurrentChoseButton));
            
        }
        else if (clickedObj.name == "UI_Ready_Return")
        {
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.Instance.CloseUI("UI_Ready");
            UIManager.Instance.CloseUI("UI_Rank_Loading");
            UIManager.Instance.ShowUI("UI_Menu", null);
        }
        //滚动栏
        else if (clickedObj.name == "UI_Ready_Up")
        {
            ScrollValue.value -= 0.2f;//滚动栏的数值往小的地方
            // Clamps the lower end so repeated Up clicks stay at 0.
            if (ScrollValue.value <= 0)
            {
                ScrollValue.value = 0;
            }
        }
        else if (clickedObj.name == "UI_Ready_Down")
        {
            
            ScrollValue.value += 0.2f;//滚动栏的数值往大的地方
            // With fewer than five items the list does not scroll, so Down snaps back to the top.
            if (ItemsAssetManageer.Instance.GetItemsCount() < 5)
            {
                ScrollValue.value = 0;
            }
           
        }
    }

    protected override void Init()
    {
        base.Init();
        // Sized from the current item count each time the panel initialises. InsItems and
        // UpdatePros index it with the GetItems list, so both counts must agree.
        griditems= new GameObject[ItemsAssetManageer.Instance.GetItemsCount()];
    }
    protected override void OnShow()
    {
        base.OnShow();
        UIManager.Instance.ShowUI("UI_Rank_Loading");
        //跟新金币数量
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);

        //关闭设置按钮
        UIManager.Instance.CloseUI("UI_Set");

        //实例化道具列表
        InsItems();
        UpdatePros();
        
    }
    protected override void OnHide()
    {

        base.OnHide();
    }

    private void InsItems()
    {
        ProGrid = GameObject.FindGameObjectWithTag("UI_ReadyGrid");
        // Any UIDragScrollView already under the grid means the cells were built on an earlier
        // show, so the build is skipped.
        UIDragScrollView existingItem = ProGrid.GetComponentInChildren<UIDragScrollView>();
        if (existingItem == null)
        {
            for (int i = 0; i < ItemsAssetManageer.Instance.GetItems().Count; i++)
            {
                
                    //创建一个克隆对象
                    griditems[i] = NGUITools.AddChild(ProGrid, AssetLoader.Instance.LoadUI("UI_Ready_Pro"));

                    griditems[i].GetComponent<UI_ReadyItems>().ProPrice.text = ItemsAssetManageer.Instance.GetItems()[i].PayNum.ToString();
                    griditems[i].GetComponent<UI_ReadyItems>().ProName.text = ItemsAssetManageer.Instance.GetItems()[i].Name.ToString();
                    griditems[i].GetComponent<UI_ReadyItems>().thisProtype= ItemsAssetManageer.Instance.GetItems()[i].Protype.ToString();
                    griditems[i].GetComponent<UI_ReadyItems>().Spritename.spriteName = griditems[i].GetComponent<UI_ReadyItems>().thisProtype;
                    // The GameObject name becomes the item type, which UpdatePros and the count
                    // branches below match against.
                    griditems[i].name = ItemsAssetManageer.Instance.GetItems()[i].Protype.ToString();
                    // Coin items keep the prefab's pay icon and diamond items swap it.
                    // UI_ReadyItems reads this sprite name to choose the currency when buying.
                    if (ItemsAssetManageer.Instance.GetItems()[i].PayType == ItemsType.Coin)
                    {
                    }
                    else if (ItemsAssetManageer.Instance.GetItems()[i].PayType == ItemsType.Diamond)
                    {
                        griditems[i].GetComponent<UI_ReadyItems>().Paytype.spriteName = "UI_Menu_Diamond";
                    }

                //更新道具表格

                if (griditems[i].name == "RandomPro")
                {
                    // The random item has no stock count, so its count label is blanked.
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "  ";
                }
                else if (griditems[i].name == "ProtectionPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X" + SaveDataManager.ProtectionProCount.ToString();
                }
                else if (griditems[i].name == "StartAddSpeedPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.StartAddSpeedProCount.ToString();
                }
                else if (griditems[i].name == "MagentPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.MagentProoCount.ToString();
                }
                else if (griditems[i].name == "RolerelayPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.RolerelayProCount.ToString();
                }
                else if (griditems[i].name == "GhostDrugPro")
                {
                    griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.GhostDrugProCount.ToString();
                }


            }
        }

    }

    /// <summary>
    /// Static so item cells can call it. It rewrites each count label from SaveDataManager by
    /// matching the cell's GameObject name and leaves other names untouched.
    /// </summary>
    public static void UpdatePros()
    {
        for (int i = 0; i < ItemsAssetManageer.Instance.GetItems().Count; i++)
        {
            //更新道具表格

            if (griditems[i].name == "RandomPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "  ";
            }
            else if (griditems[i].name == "ProtectionPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X" + SaveDataManager.ProtectionProCount.ToString();
            }
            else if (griditems[i].name == "StartAddSpeedPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.StartAddSpeedProCount.ToString();
            }
            else if (griditems[i].name == "MagentPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.MagentProoCount.ToString();
            }
            else if (griditems[i].name == "RolerelayPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.RolerelayProCount.ToString();
            }
            else if (griditems[i].name == "GhostDrugPro")
            {
                griditems[i].GetComponent<UI_ReadyItems>().ProCount.text = "X " + SaveDataManager.GhostDrugProCount.ToString();
            }

        }

    }
}
