/*
 * Shows a purchase prompt for either coins or diamonds. The text and the completion callback
 * travel through UIManager in a parameter dictionary, which OnShow unpacks. The buy button starts
 * a platform purchase whose result comes back through UpdateCoin. On success UpdateCoin credits
 * the save data, refreshes the coin displays, closes the prompt and reports success to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_BuyPrompt : UIBase
{
    public UISprite promptText;
    public UISprite promptContent;
    private string _promptContent;
    private Action<bool> _callback;

    /// <summary>
    /// The keys "promptContent" and "callback" must match the lookups in OnShow. The callback may
    /// be null.
    /// </summary>
    public static void Show(string promptContent, Action<bool> callback = null)
    {
        Dictionary<string, object> paramExtend = new Dictionary<string, object>();
        paramExtend["promptContent"] = promptContent;
        paramExtend["callback"] = callback;
        UIManager.Instance.ShowUI("UI_BuyPrompt", paramExtend);
    }

    protected override void OnShow()
    {
        base.OnShow();
        Dictionary<string, object> pd = this._parameterExtend as Dictionary<string, object>;
        this._promptContent = pd["promptContent"].ToString();
        this._callback = (Action<bool>)pd["callback"];
        // Only "Coin" and "Diamond" pick sprites; any other text leaves the sprites as they were.
        if (this._promptContent == "Coin")
        {
            this.promptContent.spriteName = "UIAtlas_BuyPrompt_Coin";
            this.promptText.spriteName = "UIAtlas_BuyPrompt_CoinText";
        }
        else if (this._promptContent == "Diamond")
        {
            this.promptContent.spriteName = "UIAtlas_BuyPrompt_Diamond";
            this.promptText.spriteName = "UIAtlas_BuyPrompt_DiamondText";
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if (clickedObj.name == "UI_BuyPrompt_BuyBtn")
        {
            if (this._promptContent == "Coin")
            {
                JavaCommunication.Instance.Purchase(3, UpdateCoin);
            }
            else if (this._promptContent == "Diamond")
            {
                JavaCommunication.Instance.Purchase(7, UpdateCoin);
            }
        }
        else if (clickedObj.name == "UI_BuyPrompt_ReturnBtn")
        {
            UIManager.Instance.CloseUI("UI_BuyPrompt");
        }
    }

    /// <summary>
    /// Purchase calls this back, and a result of 0 means success. A "Coin" success, for example,
    /// adds 29 to Recharge and 120000 to CoinCount. The caller's callback runs only on success; on
    /// failure a tip is shown and the prompt stays open.
    /// </summary>
    public void UpdateCoin(int result)
    {
        if (result == 0)
        {
            SaveDataManager.Recharge += 29;
            if (this._promptContent == "Coin")
            {
                SaveDataManager.CoinCount += 120000;
            }
            else if (this._promptContent == "Diamond")
            {
                SaveDataManager.DiamondCount += 580;
            }
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            UIManager.Instance.CloseUI("UI_BuyPrompt");
            if (this._callback != null)
            {
                this._callback(true);
            }
        }
        else
        {
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败，请重新尝试 !", null);
        }
    }
}
