/*
 * Shows a message with a set of image buttons picked by MessageBoxInfo.messageBoxButtons, then
 * reports which button was clicked. OnShow reads the MessageBoxInfo from _parameterExtend and
 * clones the hidden _buttonTemplate once per button through CloneButton, naming each clone after
 * its sprite base name. OnClickEventEntry maps that name back to a DialogResult, invokes
 * resultCallBack and hides. OnHide destroys the clones, so the next OnShow starts again from the
 * template alone.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 消息框，区分了Yes/No和OK/Cancel两种模式
/// </summary>
public class UI_MessageBox : UIBase
{
    /// <summary>
    /// Each constant is both a button's sprite base name and the GameObject name of its clone, and
    /// OnClickEventEntry tells buttons apart by comparing the clicked name with these values.
    /// </summary>
    public const string img_ok = "anqueding"; //按钮的图片名称
    public const string img_cancel = "anquxiao"; //按钮的图片名称
    public const string img_yes = "anshi"; //按钮的图片名称
    public const string img_no = "anfou"; //按钮的图片名称
    public const string img_iknow = "anzhidaola"; //按钮的图片名称

    GameObject okButton;
    GameObject cancelButton;
    GameObject yesButton;
    GameObject noButton;
    GameObject iknowButton;

    public UILabel messageLabel;
    public GameObject _buttonTemplate ;
    public List<UIImageButton> _buttons = new List<UIImageButton>();

    public enum DialogResult { None, OK, Cancel, Iknow, Yes, No };
    /// <summary>
    /// Message reaches the default case in OnShow, so no buttons are created and _buttons stays
    /// empty.
    /// </summary>
    public enum MessageBoxButtons { OK, OKCancel, IKnow, YesNo, YesNoCancel, Cancel, Message }

    public class MessageBoxInfo
    {
        public string Text { get; set; }
        public MessageBoxButtons messageBoxButtons { get; set; }
        public System.Action<DialogResult> resultCallBack { get; set; }
    }

    private MessageBoxInfo info;

    /// <summary>
    /// Blanks the template's three sprite names so the template itself shows no button image; each
    /// clone gets its own sprite names in CloneButton.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        UIImageButton mButton = _buttonTemplate.GetComponent<UIImageButton>();
        mButton.normalSprite = string.Empty;
        mButton.hoverSprite = string.Empty;
        mButton.pressedSprite = string.Empty;
        mButton.SendMessage("OnHover", false);
    }

    protected override void OnHide()
    {
        // The name check keeps _buttonTemplate, which every later CloneButton call copies;
        // DestroyImmediate removes the clones at once instead of at the end of the frame.
        UIImageButton[] buttons = this.gameObject.GetComponentsInChildren<UIImageButton>();
        foreach (UIImageButton button in buttons)
        {
            if (button.name != _buttonTemplate.name)
            {
                UnityEngine.Object.DestroyImmediate(button.gameObject);
            }
        }
        base.OnHide();
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Anything other than a MessageBoxInfo, including null, logs an error and hides the box at
        // once.
        info = _parameterExtend as MessageBoxInfo;

        if (info == null)
        {
            Debuger.LogError("MessageBoxInfo Is Null!");

            Hide();
            return;
        }

        // The collider spans Screen.width by Screen.height in local units, so clicks away from the
        // buttons land on the box itself.
        BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            boxCollider = gameObject.AddComponent<BoxCollider>();
        }
        boxCollider.size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 1);;

        // A single button sits at x = 0, two at −60 and 60, three at −80, 0 and 80, all at y =
        // −68. The returned result depends only on the sprite name, so Cancel mode yields
        // DialogResult.Cancel even though the clone is stored in okButton.
        _buttons.Clear();
        switch (info.messageBoxButtons)
        {
            case MessageBoxButtons.OK:
                _buttons.Add(CloneButton(ref okButton, new Vector3(0, -68, -1), UI_MessageBox.img_ok));
                break;
            case MessageBoxButtons.OKCancel:
                _buttons.Add(CloneButton(ref okButton, new Vector3(-60, -68, -1), UI_MessageBox.img_ok));
                _buttons.Add(CloneButton(ref cancelButton, new Vector3(60, -68, -1), UI_MessageBox.img_cancel));
                break;
            case MessageBoxButtons.IKnow:
                _buttons.Add(CloneButton(ref iknowButton, new Vector3(0, -68, -1), UI_MessageBox.img_iknow));
                break;
            case MessageBoxButtons.YesNo:
                _buttons.Add(CloneButton(ref okButton, new Vector3(-60, -68, -1), UI_MessageBox.img_yes));
                _buttons.Add(CloneButton(ref noButton, new Vector3(60, -68, -1), UI_MessageBox.img_no));
                break;
            case MessageBoxButtons.YesNoCancel:
                _buttons.Add(CloneButton(ref okButton, new Vector3(-80, -68, -1), UI_MessageBox.img_yes));
                _buttons.Add(CloneButton(ref noButton, new Vector3(0, -68, -1), UI_MessageBox.img_no));
                _buttons.Add(CloneButton(ref cancelButton, new Vector3(80, -68, -1), UI_MessageBox.img_cancel));
                break;
            case MessageBoxButtons.Cancel:
                _buttons.Add(CloneButton(ref okButton, new Vector3(0, -68, -1), UI_MessageBox.img_cancel));
                break;
            default:
                break;
        }

        messageLabel.text = info.Text;

        NGUITools.SetActive(_buttonTemplate, false);
    }

    /// <summary>
    /// Copies the template under the same parent and scale and names it spriteName; its sprites
    /// become spriteName plus "_normal", "_hover" and "_pressed". On any exception it logs and
    /// returns null, and the clone stays in the scene.
    /// </summary>
    private UIImageButton CloneButton(ref GameObject clone, Vector3 localPosition, string spriteName)
    {
        clone = UnityEngine.Object.Instantiate(_buttonTemplate) as GameObject;
        NGUITools.SetActive(clone, true);
        clone.name = spriteName;
        clone.transform.parent = _buttonTemplate.transform.parent;
        clone.transform.localPosition = localPosition;
        clone.transform.localScale = _buttonTemplate.transform.localScale;
        try
        {
            UIImageButton mButton = clone.GetComponent<UIImageButton>();
            mButton.normalSprite = spriteName + "_normal";
            mButton.hoverSprite = spriteName + "_hover";
            mButton.pressedSprite = spriteName + "_pressed";
            mButton.SendMessage("OnHover", false);
            mButton.GetComponentInChildren<UISprite>().MakePixelPerfect();
            return mButton;
        }
        catch (Exception e)
        {
            Debuger.LogError(e.Message);
            return null;
        }
    }

    /// <summary>
    /// Each branch calls resultCallBack before Hide, while info still holds this request; a null
    /// callback just closes the box.
    /// </summary>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == UI_MessageBox.img_ok)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.OK);
            }

            Hide();
        }
        else if (clickedObj.name == UI_MessageBox.img_cancel)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.Cancel);
            }

            Hide();
        }
        else if (clickedObj.name == UI_MessageBox.img_yes)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.Yes);
            }

            Hide();
        }
        else if (clickedObj.name == UI_MessageBox.img_no)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.No);
            }

            Hide();
        }
        else if (clickedObj.name == UI_MessageBox.img_iknow)
        {
            if (info.resultCallBack != null)
            {
                info.resultCallBack(DialogResult.Iknow);
            }

            Hide();
        }
        else if (_buttons.Count > 0)
        {
            //do flash
            StartCoroutine(OnFlash(3));
        }
    }

    /// <summary>
    /// Turns the hover sprite of _buttons[0] (the leftmost button) on and off flashTime times, 0.1
    /// s per state. With 3 this takes 0.6 s. It runs only for a click that matches no button name
    /// while buttons exist.
    /// </summary>
    IEnumerator OnFlash(int flashTime)
    {
        for (int i = 0; i < flashTime; i++)
        {
            _buttons[0].SendMessage("OnHover", true);
            yield return new WaitForSeconds(0.1f);
            _buttons[0].SendMessage("OnHover", false);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
