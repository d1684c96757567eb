/*
 * Arena entrance menu. Showing it broadcasts AudioRolePauseBtn and UIChangeRotate with 0, and the
 * return button sends both with 1 before hiding. Each entrance button encodes its currency and a
 * 1-based entrance id in its name. A click checks the saved balance against the price table and
 * opens a buy prompt when the player is short. Otherwise it pays, records the arena type and
 * entrance in save data, closes the coin, settings and task panels, and opens the VS screen.
 */
using UnityEngine;
using GameCommon;

public class UI_Arena : UIBase
{
    protected override void OnShow()
    {
        base.OnShow();
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if(clickedObj.name == "UI_Arena_ReturnButton")
        {
            AudioController.Instance.Play(SoundID.UI_ButtonClick, false);
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
            Hide();
            return;
        }
        else if(clickedObj.name == "UI_Arena_RuleButton")
        {
            UIManager.Instance.ShowUI("UI_ArenaRule", null);
        }

        else if(clickedObj.name.IndexOf("UI_Arena_Entrance_Coin") != -1)
        {
            // The suffix after the prefix is the id: "UI_Arena_Entrance_Coin2" drops 22 characters
            // to leave "2", which reads price slot 1 because the tables are 0-based.
            int entranceId = int.Parse(clickedObj.name.Remove(0, "UI_Arena_Entrance_Coin".Length));
            Debuger.Log("entranceName =  Coin" + entranceId);
            int coinCount = SaveDataManager.CoinCount;
            if (coinCount < ArenaConstant.CoinPrice[entranceId - 1])
            {
                 UI_BuyPrompt.Show("Coin");
            }
            else
            {
                Hide();

                // UI_ArenaResult reads ArenaType and ArenaEntranceID back to choose and size the
                // prize.
                SaveDataManager.ArenaType = ArenaConstant.ArenaType_Coin;
                SaveDataManager.ArenaEntranceID = entranceId;
                SaveDataManager.CoinCount -= ArenaConstant.CoinPrice[entranceId - 1];
                UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
                UIManager.Instance.CloseUI("UI_Coin");
                UIManager.Instance.CloseUI("UI_Set");
                UIManager.Instance.CloseUI("UI_TaskAndAchieve");
                UI_ArenaVS.Show(ArenaConstant.ArenaType_Coin, entranceId);
            }
        }

        else if (clickedObj.name.IndexOf("UI_Arena_Entrance_Diamond") != -1)
        {
            // Same parsing as the coin branch, using the diamond prefix.
            int entranceId = int.Parse(clickedObj.name.Remove(0, "UI_Arena_Entrance_Diamond".Length));
            Debuger.Log("entranceName =  Diamond" + entranceId);
            int diamondCount = SaveDataManager.DiamondCount;
            if (diamondCount < ArenaConstant.DiamondPrice[entranceId - 1])
            {
                UI_BuyPrompt.Show("Diamond");
            }
            else
            {
                Hide();

                SaveDataManager.ArenaType = ArenaConstant.ArenaType_Diamond;
                SaveDataManager.ArenaEntranceID = entranceId;
                SaveDataManager.DiamondCount -= ArenaConstant.DiamondPrice[entranceId - 1];
                UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
                UIManager.Instance.CloseUI("UI_Coin");
                UIManager.Instance.CloseUI("UI_Set");
                UIManager.Instance.CloseUI("UI_TaskAndAchieve");
                UI_ArenaVS.Show(ArenaConstant.ArenaType_Diamond, entranceId);
            }
        }
    }
}
