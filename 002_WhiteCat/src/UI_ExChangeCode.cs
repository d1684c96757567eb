/*
 * Shows a redeem-code panel that accepts one 16-character code per save and adds a fixed bundle of
 * currency and items to SaveDataManager when the code fits one of four letter/digit layouts.
 * OnShow sets the panel up from the saved IsExchanged flag, and OnClickEventEntry routes clicks by
 * GameObject name. The exchange button only validates input after an InputBorder click has hidden
 * exInputAlertLabel, so that sprite's enabled state acts as a gate. Each checkAllCodeN method
 * walks fixed-width slices of the string and asks checkAloneCode whether each slice is all letters
 * or all digits. A match sets IsExchanged to 1, which blocks any later redemption.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using GameCommon;

public class UI_ExChangeCode : UIBase
{
    /// <summary>
    /// Entered text. It is upper-cased before validation and cleared after a successful redemption.
    /// </summary>
    public UIInput exInput;
    public UILabel exAlertLabel;
    public UILabel exSuccessLabel;
    /// <summary>
    /// Hint sprite over the input box. While it is enabled, the exchange button clears the alert
    /// text but does not check the code, so it doubles as a "player has focused the input" flag.
    /// </summary>
    public UISprite exInputAlertLabel;
    /// <summary>
    /// This sprite and the two below are hidden once a code has been redeemed, either on show for
    /// an earlier redemption or right after a successful one.
    /// </summary>
    public UISprite exButton_bg;
    public UISprite exButton;
    public UISprite exInputSprite;
    public UI_ExChangeCode()
    {

    }

    /// <summary>
    /// Chooses between two panel states, depending on whether this save has already redeemed a
    /// code.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        // Sends 0 for AudioRolePauseBtn on open. The close branch sends 1 for the same event type,
        // so the two values pair up across open and close.
        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        // Already-redeemed state shows the "already used" message and hides the input and button
        // sprites. exSuccessLabel is not touched in this branch.
        if (SaveDataManager.IsExchanged == 1)
        {
            exAlertLabel.text = "您已使用过兑换码!";
            exInputAlertLabel.enabled = false;
            exInputSprite.enabled = false;
            exButton.enabled = false;
            exButton_bg.enabled = false;

        }
        else
        {
            // Fresh state clears all texts and the input, then re-enables the hint sprite. The
            // player must click the input border again before the exchange button will validate
            // anything.
            exAlertLabel.text = string.Empty;
            exSuccessLabel.text = string.Empty;
            exInput.value = string.Empty;
            exInputAlertLabel.enabled = true;

        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
    /// <summary>
    /// Each branch compares clickedObj.name with a fixed GameObject name. The checks are
    /// independent ifs, so an object with none of these names does nothing.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "CloseButton")
        {
            AudioController.Instance.Play(SoundID.UI_ButtonClick);
            // Counterpart to the 0 sent from OnShow. UIChangeRotate is also notified with 1 before
            // the panel hides.
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);
            this.Hide();
        }

        // Clicking the input box hides the hint sprite, and that in turn unlocks validation in the
        // ExchangeButton branch below.
        if (clickedObj.name == "InputBorder")
        {
            if (exInputAlertLabel.enabled)
            {
                exInputAlertLabel.enabled = false;
            }


        }
        if (clickedObj.name == "ExchangeButton")
        {
            AudioController.Instance.Play(SoundID.UI_ButtonClick);
            // Clears the previous error before re-checking, so an old message never stays beside a
            // new result.
            exAlertLabel.text = string.Empty; 
            // IsExchanged is checked again here, not only in OnShow, because a success earlier
            // while the panel is open has already set it to 1.
            if (SaveDataManager.IsExchanged == 1)
            {
                exAlertLabel.text = "您已使用过兑换码!";
            }
            else if (!exInputAlertLabel.enabled)
            {
                // Upper-casing lets lower-case input pass unchanged through the same layout
                // checks.
                string str = exInput.value.ToUpper();
                // The length must be exactly 16. The checkAllCodeN methods slice up to index 15
                // with Substring and would throw ArgumentOutOfRangeException on a shorter string.
                // Longer strings are rejected because the layouts cover only 16 characters.
                if (str.Length == 16)
                {
                    // At most one of the four layout checks can succeed, so their order does not
                    // change the reward. Index 1 is a digit only in layout 2 and index 3 only in
                    // layout 3, while index 4 is a digit in layout 4 but a letter in layout 1.
                    if (checkAllCode1(str))
                    {
                        // Layout 1 grants 80 diamonds, 8888 coins, and 6 each of the magnet and
                        // shield items, which matches the success text. UpdataCoinData is notified
                        // with true after the counters change.
                        SaveDataManager.DiamondCount += 80;
                        SaveDataManager.CoinCount += 8888;
                        SaveDataManager.MagentProoCount += 6;
                        SaveDataManager.ProtectionProCount += 6;
                        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                        exSuccessLabel.text = "兑换成功,您已获得:80凤凰石,8888萌萌贝,吸铁石6个,护盾6个";
                        // Setting IsExchanged to 1 makes this a one-time redemption. Both OnShow
                        // and the ExchangeButton branch test it first.
                        SaveDataManager.IsExchanged = 1;
                        exButton.enabled = false;
                        exButton_bg.enabled = false;
                        exInputSprite.enabled = false;
                        // Clearing the input after success leaves no code visible in the
                        // now-hidden field.
                        exInput.value = string.Empty;
                    }
                    else if (checkAllCode2(str))
                    {
                        // Layout 2 grants 18 diamonds and 1888 coins and no items. The
                        // post-success steps are the same as for layout 1.
                        SaveDataManager.DiamondCount += 18;
                        SaveDataManager.CoinCount += 1888;
                        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                        exSuccessLabel.text = "兑换成功,您已获得:18凤凰石,1888萌萌贝";
                        SaveDataManager.IsExchanged = 1;
                        exButton.enabled = false;
                        exButton_bg.enabled = false;
                        exInputSprite.enabled = false;
                        exInput.value = string.Empty;
                    }
                    else if (checkAllCode3(str))
                    {
                        // Layout 3 grants 28 diamonds, 2888 coins, and 2 each of the magnet and
                        // shield items.
                        SaveDataManager.DiamondCount += 28;
                        SaveDataManager.CoinCount += 2888;
                        SaveDataManager.MagentProoCount += 2;
                        SaveDataManager.ProtectionProCount += 2;
                        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                        exSuccessLabel.text = "兑换成功,您已获得:28凤凰石,2888萌萌贝,吸铁石2个,护盾2个";
                        SaveDataManager.IsExchanged = 1;
                        exButton.enabled = false;
                        exButton_bg.enabled = false;
                        exInputSprite.enabled = false;
                        exInput.value = string.Empty;
                    }
                    else if(checkAllCode4(str))
                    {
                        // Layout 4 grants 128 diamonds, 6666 coins, and 6 each of the magnet and
                        // shield items.
                        SaveDataManager.DiamondCount += 128;
                        SaveDataManager.CoinCount += 6666;
                        SaveDataManager.MagentProoCount += 6;
                        SaveDataManager.ProtectionProCount += 6;
                        UIManager.UIEventNotify(UIEventType.UpdataCoinData, true);
                        exSuccessLabel.text = "兑换成功,您已获得:128凤凰石,6666萌萌贝,吸铁石6个,护盾6个";
                        SaveDataManager.IsExchanged = 1;
                        exButton.enabled = false;
                        exButton_bg.enabled = false;
                        exInputSprite.enabled = false;
                        exInput.value = string.Empty;
                    }
                    else
                    {
                        // A 16-character string that fits no layout gets the same error text as a
                        // string of the wrong length, so the player cannot tell the two cases
                        // apart.
                        exAlertLabel.text = "兑换码错误,请重新输入!";
                    }
                }
                else
                {
                    exAlertLabel.text = "兑换码错误,请重新输入!";
                }
            }
        }
    }
    /// <summary>
    /// Layout 1 splits the string into slices of letters (L) or digits (D): L2 D1 L2 D2 L3 D2 L2 D1
    /// L1, which covers indexes 0–15. Slices are checked left to right, and the first failing slice
    /// yields false. For example, a string starting "AB" passes the first slice, and then index 2
    /// must be a digit. Every else branch only sets false, so the result depends solely on whether
    /// all nine slices pass.
    /// </summary>
    public bool checkAllCode1(string str)
    {
        bool flag = false;
        string str1 = str.Substring(0, 2);
        if (checkAloneCode(0, str1))
        {
            str1 = str.Substring(2, 1);
            if (checkAloneCode(1, str1))
            {
                str1 = str.Substring(3, 2);
                if (checkAloneCode(0, str1))
                {
                    str1 = str.Substring(5, 2);
                    if (checkAloneCode(1, str1))
                    {
                        str1 = str.Substring(7, 3);
                        if (checkAloneCode(0, str1))
                        {
                            str1 = str.Substring(10, 2);
                            if (checkAloneCode(1, str1))
                            {
                                str1 = str.Substring(12, 2);
                                if (checkAloneCode(0, str1))
                                {
                                    str1 = str.Substring(14, 1);
                                    if (checkAloneCode(1, str1))
                                    {
                                        str1 = str.Substring(15, 1);
                                        if (checkAloneCode(0, str1))
                                        {
                                            flag = true;
                                        }
                                        else
                                        {
                                            flag = false;
                                        }
                                    }
                                    else
                                    {
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            flag = false;
        }
        return flag;
    }
    /// <summary>
    /// Layout 2 uses eleven slices: L1 D2 L3 D1 L1 D1 L1 D2 L2 D1 L1. Their lengths are
    /// 1+2+3+1+1+1+1+2+2+1+1 = 16.
    /// </summary>
    public bool checkAllCode2(string str)
    {
        bool flag = false;
        string str1 = str.Substring(0, 1);
        if (checkAloneCode(0, str1))
        {
            str1 = str.Substring(1, 2);
            if (checkAloneCode(1, str1))
            {
                str1 = str.Substring(3, 3);
                if (checkAloneCode(0, str1))
                {
                    str1 = str.Substring(6, 1);
                    if (checkAloneCode(1, str1))
                    {
                        str1 = str.Substring(7, 1);
                        if (checkAloneCode(0, str1))
                        {
                            str1 = str.Substring(8, 1);
                            if (checkAloneCode(1, str1))
                            {
                                str1 = str.Substring(9, 1);
                                if (checkAloneCode(0, str1))
                                {
                                    str1 = str.Substring(10, 2);
                                    if (checkAloneCode(1, str1))
                                    {
                                        str1 = str.Substring(12, 2);
                                        if (checkAloneCode(0, str1))
                                        {
                                            str1 = str.Substring(14, 1);
                                            if (checkAloneCode(1, str1))
                                            {
                                                str1 = str.Substring(15, 1);
                                                if (checkAloneCode(0, str1))
                                                {
                                                    flag = true;
                                                }
                                                else
                                                {
                                                    flag = false;
                                                }
                                            }
                                            else
                                            {
                                                flag = false;
                                            }
                                        }
                                        else
                                        {
                                            flag = false;
                                        }
                                    }
                                    else
                                    {
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            flag = false;
        }
        return flag;
    }
    /// <summary>
    /// Layout 3 uses L2 D2 L2 D1 L1 D1 L1 D2 L2 D1 L1 for 16 characters. It is checked with the
    /// same first-failure-returns-false chain as the other layouts.
    /// </summary>
    public bool checkAllCode3(string str)
    {
        bool flag = false;
        string str1 = str.Substring(0, 2);
        if (checkAloneCode(0, str1))
        {
            str1 = str.Substring(2, 2);
            if (checkAloneCode(1, str1))
            {
                str1 = str.Substring(4, 2);
                if (checkAloneCode(0, str1))
                {
                    str1 = str.Substring(6, 1);
                    if (checkAloneCode(1, str1))
                    {
                        str1 = str.Substring(7, 1);
                        if (checkAloneCode(0, str1))
                        {
                            str1 = str.Substring(8, 1);
                            if (checkAloneCode(1, str1))
                            {
                                str1 = str.Substring(9, 1);
                                if (checkAloneCode(0, str1))
                                {
                                    str1 = str.Substring(10, 2);
                                    if (checkAloneCode(1, str1))
                                    {
                                        str1 = str.Substring(12, 2);
                                        if (checkAloneCode(0, str1))
                                        {
                                            str1 = str.Substring(14, 1);
                                            if (checkAloneCode(1, str1))
                                            {
                                                str1 = str.Substring(15, 1);
                                                if (checkAloneCode(0, str1))
                                                {
                                                    flag = true;
                                                }
                                                else
                                                {
                                                    flag = false;
                                                }
                                            }
                                            else
                                            {
                                                flag = false;
                                            }
                                        }
                                        else
                                        {
                                            flag = false;
                                        }
                                    }
                                    else
                                    {
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            flag = false;
        }
        return flag;
    }
    /// <summary>
    /// Layout 4 uses L2 D1 L1 D2 L2 D1 L1 D2 L2 D1 L1. Its lengths are 2+1+1+2+2+1+1+2+2+1+1 = 16.
    /// </summary>
    public bool checkAllCode4(string str)
    {
        bool flag = false;
        string str1 = str.Substring(0, 2);
        if (checkAloneCode(0, str1))
        {
            str1 = str.Substring(2, 1);
            if (checkAloneCode(1, str1))
            {
                str1 = str.Substring(3, 1);
                if (checkAloneCode(0, str1))
                {
                    str1 = str.Substring(4, 2);
                    if (checkAloneCode(1, str1))
                    {
                        str1 = str.Substring(6, 2);
                        if (checkAloneCode(0, str1))
                        {
                            str1 = str.Substring(8, 1);
                            if (checkAloneCode(1, str1))
                            {
                                str1 = str.Substring(9, 1);
                                if (checkAloneCode(0, str1))
                                {
                                    // Indexes 10–15 follow the same D2 L2 D1 L1 tail in all four
                                    // layouts. Only the first ten characters tell the layouts
                                    // apart.
                                    str1 = str.Substring(10, 2);
                                    if (checkAloneCode(1, str1))
                                    {
                                        str1 = str.Substring(12, 2);
                                        if (checkAloneCode(0, str1))
                                        {
                                            str1 = str.Substring(14, 1);
                                            if (checkAloneCode(1, str1))
                                            {
                                                str1 = str.Substring(15, 1);
                                                if (checkAloneCode(0, str1))
                                                {
                                                    flag = true;
                                                }
                                                else
                                                {
                                                    flag = false;
                                                }
                                            }
                                            else
                                            {
                                                flag = false;
                                            }
                                        }
                                        else
                                        {
                                            flag = false;
                                        }
                                    }
                                    else
                                    {
                                        flag = false;
                                    }
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            flag = false;
        }
        return flag;
    }
    /// <summary>
    /// Mode 0 requires every character to be an ASCII letter, and mode 1 requires every character
    /// to be a digit. Any other mode value returns true without checking. An empty string fails
    /// both patterns because + needs at least one character.
    /// </summary>
    public bool checkAloneCode(int flag, string str)
    {
        bool flag1 = true;
        if (flag == 0)
        {
            string pattern = @"^[A-Za-z]+$";
            // The character class already lists both cases, so the match does not depend on the
            // earlier ToUpper call.
            Regex rg = new Regex(pattern,RegexOptions.IgnoreCase);
            Match m = rg.Match(str);
            if (!m.Success)
            {
                flag1 = false;

            }
        }
        else if (flag == 1)
        {
            // Without RegexOptions.ECMAScript, .NET's \d matches any Unicode decimal digit, not
            // only 0–9.
            Regex rg = new Regex(@"^\d+$");
            if (!rg.IsMatch(str))
            {
                flag1 = false;
            }
        }
        return flag1;
    }
}
