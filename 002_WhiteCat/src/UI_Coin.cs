/*
 * Shows the coin and diamond totals from SaveDataManager and refreshes them on every
 * UpdataCoinData event. The plus buttons open the shop tab for that currency, first returning to
 * the menu from certain sub-screens.
 */
using UnityEngine;
using GameCommon;

public class UI_Coin : UIBase {
    public UILabel CoinCount;
    public UILabel DiamondCount;
    protected override void Init()
    {
        base.Init();
        UIManager.RegisterUIEventHander(UIEventType.UpdataCoinData, this.OnEvent);
        GetCoinData();
    }
    void OnEvent(UIEventType eventType, object param)
    {
        GetCoinData();
    }
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
        if (clickedObj.name == "UI_Menu_CoinBtn+" || clickedObj.name == "UI_Menu_DiamondBtn+")
        {
            // Substring(8) drops the 8-character "UI_Menu_" prefix, so the tab passed to UI_Shop
            // is "CoinBtn+" or "DiamondBtn+".
            string shopTab = clickedObj.name.Substring(8);
            Debuger.Log(shopTab+"点的是什么");
            // If any of these screens is open, all of them and UI_Rank_Loading are closed and the
            // menu is shown before the shop opens.
            if (UIManager.Instance.GetUI("UI_SelRole") != null || UIManager.Instance.GetUI("UI_SelPet") != null || UIManager.Instance.GetUI("UI_TaskAndAchieve") != null || UIManager.Instance.GetUI("UI_Ready") != null || UIManager.Instance.GetUI("UI_SelFit") != null || UIManager.Instance.GetUI("UI_Rides") != null)
            {
                UIManager.Instance.CloseUI("UI_Ready");
                UIManager.Instance.CloseUI("UI_SelRole");
                UIManager.Instance.CloseUI("UI_SelPet");
                UIManager.Instance.CloseUI("UI_Rides");
                UIManager.Instance.CloseUI("UI_SelFit");
                UIManager.Instance.CloseUI("UI_TaskAndAchieve");
                UIManager.Instance.CloseUI("UI_Rank_Loading");
                UIManager.Instance.ShowUI("UI_Menu", null);
            }
            UIManager.Instance.ShowUI("UI_Shop", shopTab);
        }
    }

    public void GetCoinData()
    {
        // Also refreshes the menu's tip when the menu is open.
        UI_Menu menu = UIManager.Instance.GetUI("UI_Menu") as UI_Menu;
        if (menu != null)
            menu.setShowTip();
        CoinCount.text = SaveDataManager.CoinCount.ToString();
        DiamondCount.text = SaveDataManager.DiamondCount.ToString();
    }
}
