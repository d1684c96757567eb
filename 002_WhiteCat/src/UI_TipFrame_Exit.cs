/*
 * Exit confirmation dialog with the same ShowTip and OnShow dictionary handoff as UI_TipFrame, but
 * it reacts to its own Exit button names. Yes and No pass true or false to the callback. Without a
 * callback, the dialog deactivates the clicked button and sends OnCloseUI with its transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_TipFrame_Exit : UIBase {

    public UILabel Content;
    public UILabel Tiptext;
    private Action<bool> _callback;

    /// <summary>
    /// The dictionary keys must match those read in OnShow. The callback may be null, and then the
    /// buttons only close the dialog.
    /// </summary>
    public static void ShowTip(string tip, string content, Action<bool> callback = null) {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["tip"] = tip;
        dic["content"] = content;
        dic["callback"] = callback;
        UIManager.Instance.ShowUI("UI_TipFrame_Exit", dic);
    }

    protected override void OnShow() {
        base.OnShow();
        Dictionary<string, object> dic = (Dictionary<string, object>)_parameterExtend;
        Tiptext.text = dic["tip"].ToString();
        Content.text = dic["content"].ToString();
        _callback = (Action<bool>)dic["callback"];
    }

    public override void OnClickEventEntry(GameObject clickedObj) {
        //开场动画和加载时音效还没有启用
        if (AudioController.Instance != null)
            AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
        // Button names differ from UI_TipFrame's, so prefabs of the two dialogs cannot swap
        // buttons.
        if (clickedObj.name == "UI_TipFrame_Exit_BtnYes") {
            // With a callback the dialog is not closed here, so the callback decides what happens
            // on true or false.
            if (_callback != null) {
                _callback(true);
            }
            else {
                NGUITools.SetActive(clickedObj, false);
                UIManager.UIEventNotify(UIEventType.OnCloseUI, transform);
            }
        }
        else if (clickedObj.name == "UI_TipFrame_Exit_BtnNo") {
            if (_callback != null) {
                _callback(false);
            }
            else {
                NGUITools.SetActive(clickedObj, false);
                UIManager.UIEventNotify(UIEventType.OnCloseUI, transform);
            }
        }
    }
}
