/*
 * Shows a gift-pack dialog whose visible content and buttons are picked by a content key string,
 * and applies the rewards once a purchase or a diamond spend succeeds. Show packs the key and an
 * optional callback into a dictionary that OnShow reads back from the base class, so Show is the
 * entry point. OnClickEventEntry dispatches on the clicked object's name: buying either grants
 * directly or calls Purchase with UpdateCoin as its result handler, the upgrade and quick-buy
 * buttons spend diamonds, and return closes the dialog. buyGiftSuccess writes the rewards, then
 * closes through buyGiftSuccessClose or reopens the dialog with the next key of the BBTUpLevel,
 * ZZGBuy and ZZGUpLevel chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

/// <summary>
/// One dialog serves every gift key: the key from Show picks which content sprite and which of the
/// three action buttons are visible.
/// </summary>
public class UI_Gift : UIBase
{
    /// <summary>
    /// Shown only for the Beginner, Experience and Revive keys, beside their content sprite.
    /// </summary>
    public UISprite BBT;
    public UISprite GiftContent_Beginner;                              //新手
    public UISprite GiftContent_Experience;                            //体验
    public UISprite GiftContent_Fit;                                   //合体
    public UISprite GiftContent_FitByAliPay;                                 //支付宝合体
    public UISprite GiftContent_Super;                                 //超级
    public UISprite GiftContent_SuperValue;                            //超值
    public UISprite GiftContent_Revive;                                //复活
    public UISprite GiftContent_BBT_UpLevel;                           //兔满级礼包
    public UISprite GiftContent_ZZG_UpLevel;                           //龟满级礼包
    public UISprite GiftContent_ZZG_Buy;                               //直接购买龟礼包
    /// <summary>
    /// Action buttons: clicks are matched by GameObject name in OnClickEventEntry, not by these
    /// references, so the scene object names must stay as those strings.
    /// </summary>
    public UISprite GiftBtn_BuyBtn;
    public UISprite GiftBtn_BuyBtn_Quick;
    public UISprite GiftBtn_UpLevelBtn;
    public UISprite GiftBtn_Return;                                    

    /// <summary>
    /// Optional caller hook: given true from buyGiftSuccessClose and false when a key outside the
    /// BBT/ZZG chain is closed with return; it may be null.
    /// </summary>
    private Action<bool> _callback;
    /// <summary>
    /// Content key from Show; it selects the layout in OnShow and every branch in the click, reward
    /// and purchase-result handlers, so all of them must use the same spelling.
    /// </summary>
    private string _giftContent;

    /// <summary>
    /// Both entries are always written, so OnShow can read them without a key check even when no
    /// callback is given.
    /// </summary>
    public static void Show(string giftContent, Action<bool> callback = null)
    {
        Dictionary<string, object> giftContentDict = new Dictionary<string, object>();
        giftContentDict["giftContent"] = giftContent;
        giftContentDict["callback"] = callback;
        UIManager.Instance.ShowUI("UI_Gift", giftContentDict);
    }

    /// <summary>
    /// Every content sprite and button is reset before the key's branch turns its own items on,
    /// because a reopened dialog may still show the previous key's items.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        // Sends 0 here and 1 on return, so the two events work as a pair around the dialog's
        // lifetime.
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn,0);
        UIManager.UIEventNotify(UIEventType.UIChangeRotate,0);

        // Assumes _parameterExtend is the dictionary built by Show; opening "UI_Gift" any other
        // way fails on this cast or on the key lookups.
        Dictionary<string, object> dict = (Dictionary<string, object>)_parameterExtend;
        _giftContent = dict["giftContent"].ToString();
        _callback = (Action<bool>)dict["callback"];

        // Hides every content sprite; only the matching branch below enables one.
        BBT.active = false;
        GiftContent_Beginner.active = false;
        GiftContent_Experience.active = false;
        GiftContent_Fit.active = false;
        GiftContent_FitByAliPay.active = false;
        GiftContent_Super.active = false;
        GiftContent_SuperValue.active = false;
        GiftContent_Revive.active = false;
        GiftContent_BBT_UpLevel.active = false;
        GiftContent_ZZG_UpLevel.active = false;
        GiftContent_ZZG_Buy.active = false;


        // Resets the buy button's sprite and its UIButton normal sprite to the default before
        // hiding it, so keys that set the alternate atlas sprite do not leave it for the next key.
        GiftBtn_BuyBtn.active = true;
        GiftBtn_BuyBtn.spriteName = "UI_Gift_BuyBtn";
        GiftBtn_BuyBtn.gameObject.GetComponent<UIButton>().normalSprite = "UI_Gift_BuyBtn";
        GiftBtn_BuyBtn.active = false;
        GiftBtn_BuyBtn_Quick.active = false;
        GiftBtn_UpLevelBtn.active = false;
        // Return is visible by default; only the Beginner layout hides it, so that layout offers
        // buy as its only action.
        GiftBtn_Return.active = true;

        // An unknown key matches no branch and leaves only the return button visible.
        if (_giftContent == "Beginner")
        {
            BBT.active = true;
            GiftContent_Beginner.active = true;
            GiftBtn_BuyBtn.active = true;
            GiftBtn_BuyBtn.spriteName = "UIAtlas_Gift_BuyBtn";
            GiftBtn_BuyBtn.gameObject.GetComponent<UIButton>().normalSprite = "UIAtlas_Gift_BuyBtn";
            GiftBtn_Return.active = false;
        }

        else if (_giftContent == "Experience")
        {
            BBT.active = true;
            GiftContent_Experience.active = true;
            GiftBtn_BuyBtn.active = true;
        }

        else if (_giftContent == "Fit")
        {
            GiftContent_Fit.active = true;
            GiftBtn_BuyBtn.active = true;
            GiftBtn_BuyBtn.spriteName = "UIAtlas_Gift_BuyBtn";
            GiftBtn_BuyBtn.gameObject.GetComponent<UIButton>().normalSprite = "UIAtlas_Gift_BuyBtn";
            // PayFlag 1 marks the path in which this Fit push is only counted here; the same flag
            // later picks which analytics label the BBT/ZZG chain sends.
            if (UI_SelFit.PayFlag == 1)
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送数");
            }
        }

        else if (_giftContent == "FitByAliPay")
        {
            GiftContent_FitByAliPay.active = true;
            GiftBtn_BuyBtn.active = true;
        }

        else if (_giftContent == "Super")
        {

            GiftContent_Super.active = true;
            GiftBtn_BuyBtn.active = true;
        }

        else if (_giftContent == "SuperValue")
        {
            GiftContent_SuperValue.active = true;
            GiftBtn_BuyBtn.active = true;
        }

        else if (_giftContent == "Revive")
        {
            BBT.active = true;
            GiftContent_Revive.active = true;
            GiftBtn_BuyBtn.active = true;
        }

        else if (_giftContent == "BBTUpLevel")
        {
            // The upgrade keys show the upgrade button instead of buy, so their clicks go to the
            // diamond-spending branch in OnClickEventEntry.
            GiftContent_BBT_UpLevel.active = true;
            GiftBtn_UpLevelBtn.active = true;
            if (UI_SelFit.PayFlag == 1)
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "29元钻石购买次数", "合体弹出满级兔购买");
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送兔满级反馈");
            }
        }

        else if (_giftContent == "ZZGBuy")
        {
            // ZZGBuy uses the separate quick-buy button, priced at 300 diamonds rather than the
            // 580 that the upgrade button costs.
            GiftContent_ZZG_Buy.active = true;
            GiftBtn_BuyBtn_Quick.active = true;
            GiftBtn_BuyBtn_Quick.spriteName = "UI_Gift_BuyBtn";
            GiftBtn_BuyBtn_Quick.gameObject.GetComponent<UIButton>().normalSprite = "UI_Gift_BuyBtn";
        }

        else if (_giftContent == "ZZGUpLevel")
        {
            GiftContent_ZZG_UpLevel.active = true;
            GiftBtn_UpLevelBtn.active = true;
        }

        // Plays the open animation forward; the TweenScale must be on the same GameObject.
        base.gameObject.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// Adds nothing to the base hide; state in _giftContent and _callback stays until the next
    /// OnShow overwrites it.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
    }

    /// <summary>
    /// The button-click sound plays for every click, including names that match no branch.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(SoundID.UI_ButtonClick);

        //购买
        if (clickedObj.name == "UI_Gift_BuyBtn")
        {
            // Beginner grants with no Purchase call; the other buy keys except Fit go through
            // Purchase and reach buyGiftSuccess only through UpdateCoin.
            if (_giftContent == "Beginner")
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "推送", "新手礼包反馈次数");
                buyGiftSuccess();
            }
            else if (_giftContent == "Experience")
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "推送", "体验礼包反馈次数");
                JavaCommunication.Instance.Purchase(8, UpdateCoin);
            }
            else if (_giftContent == "Fit")
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "推送", "合体礼包反馈次数");
                // Fit checks both role levels: only when roles 1 and 2 are both at 30 is the fused
                // reward granted here, otherwise the player is sent to the first missing step.
                if (SaveDataManager.getRoleLevel(1) == 30 && SaveDataManager.getRoleLevel(2) == 30)
                {
                    // With PayFlag 1 the flag moves to 2 and a FitBuyFirstTime event is sent;
                    // otherwise role 101 is set to level 1 and the Fit status is stored here.
                    if (UI_SelFit.PayFlag == 1)
                    {
                        UI_SelFit.PayFlag = 2;
                        UIManager.UIEventNotify(UIEventType.FitBuyFirstTime, true);
                    }
                    else
                    {
                        SaveDataManager.setRoleLevel(101, 1);
                        SaveDataManager.Gift_Fit_Status = 1;
                    }
                    UIManager.Instance.CloseUI("UI_Gift");
                    UIManager.Instance.ShowUI("UI_BuySuccess", "FitBuySuccess");
                }
                else
                {
                    // Steps are checked in order: role 1 below its cap, then role 2 never bought
                    // (level 0 or less), then role 2 below its cap. For example, role 1 at 30 and
                    // role 2 at 0 opens ZZGBuy.
                    if (SaveDataManager.getRoleLevel(1) < RoleAssetmanager.Instance.GetLevelUpper(1))
                    {
                        UI_Gift.Show("BBTUpLevel");
                    }
                    else if (SaveDataManager.getRoleLevel(2) <= 0)
                    {
                        UI_Gift.Show("ZZGBuy");
                    }
                    else if (SaveDataManager.getRoleLevel(2) < RoleAssetmanager.Instance.GetLevelUpper(2))
                    {
                        UI_Gift.Show("ZZGUpLevel");
                    }
                    else
                    {
                        // Both roles are at their caps here but not both at 30, so the dialog
                        // closes and only FitBuyFirstTime is sent.
                        UIManager.Instance.CloseUI("UI_Gift");
                        UIManager.UIEventNotify(UIEventType.FitBuyFirstTime, true);
                    }
                }
            }
            else if (_giftContent == "FitByAliPay")
            {
                // FitByAliPay is the only paid key that sends no analytics event before Purchase.
                JavaCommunication.Instance.Purchase(103, UpdateCoin);
            }
            else if (_giftContent == "Super")
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "推送", "超级礼包反馈次数");
                JavaCommunication.Instance.Purchase(10, UpdateCoin);
            }
            else if (_giftContent == "SuperValue")
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "推送", "超值礼包反馈次数");
                JavaCommunication.Instance.Purchase(11, UpdateCoin);
            }
            else if (_giftContent == "Revive")
            {
                JavaCommunication.Instance.OnTDEvent("推送效果", "推送", "复活礼包反馈次数");
				JavaCommunication.Instance.Purchase(9, UpdateCoin);
            }
        }

        //返回
        else if (clickedObj.name == "UI_Gift_ReturnBtn")
        {
            // Return sends 1 for both events that OnShow sent 0 for, undoing the pause and rotate
            // change.
            UIManager.Instance.CloseUI("UI_Gift");
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.UIEventNotify(UIEventType.UIChangeRotate,1);
            // Closing any step of the BBT/ZZG chain logs which step was declined, then goes back
            // to the Fit dialog instead of calling the callback.
            if (_giftContent == "BBTUpLevel" || _giftContent == "ZZGUpLevel" || _giftContent == "ZZGBuy")
            {
                if (_giftContent == "BBTUpLevel")
                {
                    if (UI_SelFit.PayFlag == 1)
                    {
                        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送兔满级反馈");
                    }
                    else
                    {
                        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送兔满级反馈");
                    }
                }
                else if (_giftContent == "ZZGUpLevel")
                {
                    if (UI_SelFit.PayFlag == 1)
                    {
                        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送龟满级反馈");
                    }
                    else
                    {
                        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送龟满级反馈");
                    }
                }
                else if (_giftContent == "ZZGBuy")
                {
                    if (UI_SelFit.PayFlag == 1)
                    {
                        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送龟反馈");
                    }
                    else
                    {
                        JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送龟反馈");
                    }
                }
                UI_Gift.Show("Fit");
            }
            else
            {
                // Only keys outside the chain report the refusal to the caller.
                if (_callback != null)
                    _callback(false);
            }
        }

        else if (clickedObj.name == "UI_Gift_UpLevelBtn")
        {
            // The upgrade costs 580 diamonds. For example, 600 diamonds leaves 20 and grants; 500
            // diamonds logs the event by key and opens the diamond purchase prompt, with nothing
            // spent.
            if (SaveDataManager.DiamondCount >= 580)
            {
                SaveDataManager.DiamondCount -= 580;
                UIManager.Instance.CloseUI("UI_Gift");
                buyGiftSuccess();
            }
            else
            {
                // Any key other than BBTUpLevel is logged with the turtle label; in OnShow only
                // ZZGUpLevel shows this button besides BBTUpLevel.
                if (_giftContent == "BBTUpLevel")
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "合体弹出满级兔购买");
                }
                else
                {
                    JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "合体弹出满级龟购买");
                }
                UI_BuyPrompt.Show("Diamond");
            }
        }

        else if (clickedObj.name == "UI_Gift_BuyBtn_Quick")
        {
            // Quick buy costs 300 diamonds. For example, 350 diamonds leaves 50 and grants ZZGBuy;
            // 250 diamonds opens the diamond prompt.
            if (SaveDataManager.DiamondCount >= 300)
            {
                SaveDataManager.DiamondCount -= 300;
                UIManager.Instance.CloseUI("UI_Gift");
                buyGiftSuccess();
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("计费点购买情况", "29元钻石购买次数", "合体弹出所需龟购买");
                UI_BuyPrompt.Show("Diamond");
            }
        }

    }

    /// <summary>
    /// Writes the rewards for the current key; it assumes the payment, whether diamonds or a
    /// Purchase, has already been taken.
    /// </summary>
    private void buyGiftSuccess()
    {
        if (_giftContent == "Beginner")
        {
            // Each one-time pack also sets its own Gift_*_Status to 1 alongside the items.
            SaveDataManager.CoinCount += 2000;
            SaveDataManager.ProtectionProCount += 1;
            SaveDataManager.Gift_Beginner_Status = 1;
            buyGiftSuccessClose();
        }

        else if (_giftContent == "Experience")
        {
			SaveDataManager.CoinCount += 5000;
			SaveDataManager.MagentProoCount += 1;
            SaveDataManager.ProtectionProCount += 1;
            SaveDataManager.RolerelayProCount += 1;
            SaveDataManager.Gift_Experience_Status = 1;
            buyGiftSuccessClose();
        }

        else if (_giftContent == "Fit")
        {
			// Fit sets role 101 to level 1 and both roles to level 30, and adds 1800 diamonds.
			SaveDataManager.setRoleLevel(101, 1);
            SaveDataManager.setRoleLevel(1, 30);
            SaveDataManager.setRoleLevel(2, 30);
            SaveDataManager.DiamondCount += 1800;
            SaveDataManager.Gift_Fit_Status = 1;
            buyGiftSuccessClose();
        }

        else if (_giftContent == "FitByAliPay")
        {
            // Same role grants as Fit but no diamonds or status flag; the shop is closed and
            // UI_SelFit is opened after the dialog closes.
            SaveDataManager.setRoleLevel(101, 1);
            SaveDataManager.setRoleLevel(1, 30);
            SaveDataManager.setRoleLevel(2, 30);
            UIManager.UIEventNotify(UIEventType.UIShopClose, 0);
            buyGiftSuccessClose();
            UIManager.Instance.ShowUI("UI_SelFit");
        }

        else if (_giftContent == "Super")
        {
            SaveDataManager.setPetLevel(3, 1);
            SaveDataManager.StartAddSpeedProCount += 10;
            SaveDataManager.DiamondCount += 200;
            SaveDataManager.ProtectionProCount += 10;
            SaveDataManager.Gift_Super_Status = 1;
            buyGiftSuccessClose();
        }

        else if (_giftContent == "SuperValue")
        {
			// SuperValue sets role 3 to level 1, where Super instead sets pet 3 to level 1.
			SaveDataManager.setRoleLevel(3, 1);
			SaveDataManager.MagentProoCount += 10;
            SaveDataManager.StartAddSpeedProCount += 10;
            SaveDataManager.DiamondCount += 200;
            SaveDataManager.CoinCount += 20000;
            SaveDataManager.ProtectionProCount += 5;
            SaveDataManager.Gift_SuperValue_Status = 1;
            buyGiftSuccessClose();
        }

        else if (_giftContent == "Revive")
        {
            SaveDataManager.ProtectionProCount += 5;
            SaveDataManager.StartAddSpeedProCount += 5;
			SaveDataManager.MagentProoCount += 5;
            SaveDataManager.DiamondCount += 120;
            SaveDataManager.Gift_Revive_Status = 1;
            buyGiftSuccessClose();
        }

        else if (_giftContent == "BBTUpLevel")
        {
            // The chain keys skip buyGiftSuccessClose, so for them no success tip is shown and the
            // callback is not called.
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            SaveDataManager.setRoleLevel(1, 30);
            if (UI_SelFit.PayFlag == 1)
            {
                UIManager.UIEventNotify(UIEventType.BBTUpLevel, true);
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送后购买兔满级");
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送后购买兔满级");
            }
            UIManager.Instance.CloseUI("UI_Gift");
            // After role 1 reaches 30 the next step depends on role 2: below 1 opens ZZGBuy, 1 to
            // 29 opens ZZGUpLevel, and 30 or more opens nothing.
            if (SaveDataManager.getRoleLevel(2) < 1)
            {
                UI_Gift.Show("ZZGBuy");
            }
            else if (SaveDataManager.getRoleLevel(2) >= 1 && SaveDataManager.getRoleLevel(2) < 30)
            {
                UI_Gift.Show("ZZGUpLevel");
            }
        }

        else if (_giftContent == "ZZGUpLevel")
        {
            // ZZGUpLevel is the last chain step: role 2 goes to 30, then the buy-success screen is
            // shown.
            UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
            SaveDataManager.setRoleLevel(2, 30);
			UIManager.Instance.CloseUI("UI_Gift");
            // With PayFlag 1 the flag moves to 2; otherwise role 101 and the Fit status are
            // granted here, as in the direct Fit grant.
            if (UI_SelFit.PayFlag == 1)
            {
                UI_SelFit.PayFlag = 2;
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送后购买龟满级");
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "最终拥有");
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送后购买龟满级");
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "最终拥有");
                SaveDataManager.setRoleLevel(101, 1);
				SaveDataManager.Gift_Fit_Status = 1;
            }
            UIManager.Instance.ShowUI("UI_BuySuccess", "FitBuySuccess");
        }

        else if (_giftContent == "ZZGBuy")
        {
			// ZZGBuy sets role 2 to level 1, so the check below reads back that level and normally
			// opens ZZGUpLevel next.
			UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
			SaveDataManager.setRoleLevel(2, 1);
            if (UI_SelFit.PayFlag == 1)
            {
                UIManager.UIEventNotify(UIEventType.ZZGBuy, true);
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "拥有合体机器人", "推送后购买龟");
            }
            else
            {
                JavaCommunication.Instance.OnTDEvent("合体礼包接受度", "死亡推送", "推送后购买龟");
            }
            UIManager.Instance.CloseUI("UI_Gift");
            if (SaveDataManager.getRoleLevel(2) >= 1 && SaveDataManager.getRoleLevel(2) < 30)
            {
                UI_Gift.Show("ZZGUpLevel");
            }
        }
    }

    /// <summary>
    /// Shared close for the non-chain keys: refreshes coin data, closes the dialog, shows a success
    /// tip for Experience, Super and SuperValue only, then reports true to the caller.
    /// </summary>
    public void buyGiftSuccessClose()
    {
        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
        UIManager.Instance.CloseUI("UI_Gift");
        if (_giftContent != "Beginner"
            && _giftContent != "Fit"
            && _giftContent != "FitByAliPay"
			&& _giftContent != "Revive")
        {
            UI_TipFrame_Alone.ShowTip("充值提示","购买成功 !", null);
        }
        if (_callback != null)
            _callback(true);
    }


    /// <summary>
    /// Purchase result handler: 0 is success; any other value shows a failure tip and grants
    /// nothing.
    /// </summary>
    public void UpdateCoin(int result)
    {
        if (result == 0)
        {
            // The Fit, BBT and ZZG keys receive 580 diamonds and add 29 to Recharge, then pay the
            // key's price out of the new total.
            if (_giftContent == "Fit")
            {
                SaveDataManager.DiamondCount += 580;
                SaveDataManager.Recharge += 29;
                // Fit costs 1500. For example, 1000 diamonds before becomes 1580 and then 80 after
                // the grant; 500 before becomes 1080, the prompt opens and the 580 stay.
                if (SaveDataManager.DiamondCount >= 1500)
                {
                    SaveDataManager.DiamondCount -= 1500;
                    UIManager.Instance.CloseUI("UI_Gift");
                    buyGiftSuccess();
                }
                else
                {
                    UI_BuyPrompt.Show("Diamond");
                }
            }
            else if (_giftContent == "BBTUpLevel" || _giftContent == "ZZGUpLevel")
            {
                // The price equals the 580 just added, so when the total before was zero or more
                // the check passes and the diamond total ends where it started.
                SaveDataManager.DiamondCount += 580;
                SaveDataManager.Recharge += 29;
                if (SaveDataManager.DiamondCount >= 580)
                {
                    SaveDataManager.DiamondCount -= 580;
                    UIManager.Instance.CloseUI("UI_Gift");
                    buyGiftSuccess();
                }
                else
                {
                    UI_BuyPrompt.Show("Diamond");
                }
            }
            else if (_giftContent == "ZZGBuy")
            {
                // ZZGBuy costs 300 of the 580 added: 0 diamonds before leaves 280 after the grant.
                SaveDataManager.DiamondCount += 580;
                SaveDataManager.Recharge += 29;
                if (SaveDataManager.DiamondCount >= 300)
                {
                    SaveDataManager.DiamondCount -= 300;
                    UIManager.Instance.CloseUI("UI_Gift");
                    buyGiftSuccess();
                }
                else
                {
                    UI_BuyPrompt.Show("Diamond");
                }
            }
            else
            {
                // The other keys add a fixed Recharge amount per key (1, 9, 29, 29 or 68); an
                // unlisted key adds nothing but is still granted.
                if (_giftContent == "Experience")
                {
                    SaveDataManager.Recharge += 1;
                }
                else if (_giftContent == "Revive")
                {
                    SaveDataManager.Recharge += 9;
                }
                else if (_giftContent == "Super")
                {
                    SaveDataManager.Recharge += 29;
                }
                else if (_giftContent == "SuperValue")
                {
                    SaveDataManager.Recharge += 29;
                }
                else if (_giftContent == "FitByAliPay")
                {
                    SaveDataManager.Recharge += 68;
                }
                // Refreshes coin data here as well as in buyGiftSuccessClose, then closes and
                // grants.
                UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                UIManager.Instance.CloseUI("UI_Gift");
                buyGiftSuccess();
            }
        }
        else
        {
            // Only the tip is shown; the dialog stays open with its key, so the player can try
            // again.
            UI_TipFrame_Alone.ShowTip("充值提示", "充值失败，请重新尝试 !", null);
        }
    }
}
