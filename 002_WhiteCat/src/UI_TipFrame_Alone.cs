/*
 * Standalone tip dialog that works like UI_TipFrame, except that without a callback the Yes and No
 * buttons simply call Hide. UI_Shop uses it for purchase results.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_TipFrame_Alone : UIBase
{

    public UILabel Content;
    public UILabel Tiptext;
    private Action<bool> _callback;

    /// <summary>
    /// Packs the arguments under "tip", "content" and "callback", which OnShow reads back. Leaving
    /// out the callback makes both buttons close the dialog.
    /// </summary>
    public static void ShowTip(string tip, string content, Action<bool> callback = null)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["tip"] = tip;
        dic["content"] = content;
        dic["callback"] = callback;
        UIManager.Instance.ShowUI("UI_TipFrame_Alone", dic);
    }

    protected override void OnShow()
    {
        base.OnShow();
        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        Tiptext.text = dic["tip"].ToString();
        Content.text = dic["content"].ToString();
        _callback = (Action<bool>)dic["callback"];
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        if (clickedObj.name == "UI_TipFrame_BtnYes")
        {
            // With a callback the dialog stays open, and the callback receives true for Yes or
            // false for No.
            if (_callback != null)
            {
                _callback(true);
            }
            else
            {
                Hide();
            }
        }
        else if (clickedObj.name == "UI_TipFrame_BtnNo")
        {
            if (_callback != null)
            {
                _callback(false);
            }
            else
            {
                Hide();
            }
        }
    }
}
