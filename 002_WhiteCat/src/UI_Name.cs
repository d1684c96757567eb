/*
 * Asks for a name in an input field prefilled with a random entry from mSrc and returns the
 * trimmed text through a callback. ShowName packs the callback into a Hashtable that OnShow reads
 * back through InitParams. OnShow sends UIEventNotify with 0, and the OK click sends the same
 * events with 1 before closing.
 */
using UnityEngine;
using System.Collections;
using System;
using GameCommon;

public class UI_Name : UIBase
{
    [SerializeField]
    private UIInput mInput;
    [SerializeField]
    private UILabel mLabelTitle;
    private Action<string> mCallback;

    private static string KEY_TITLE = "title";
    private static string KEY_EVENT_CALLBACK = "eventCallback";

    /// <summary>
    /// Both keys go into the table, but InitParams reads only the callback entry.
    /// </summary>
    public static void ShowName(string title, Action<string> callback)
    {
        Hashtable mTable = new Hashtable();
        mTable.Add(KEY_TITLE, title);
        mTable.Add(KEY_EVENT_CALLBACK, callback);
        UIManager.Instance.ShowUI(typeof(UI_Name).Name, mTable);
    }

    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
        InitParams();
        mInput.value = GetRandomName(mSrc);
        // A new onChange delegate is added on every show; Clear in OnHide empties the list so
        // delegates do not pile up across shows.
        mInput.onChange.Add(new EventDelegate(OnInputContent));

        NGUITools.BringForward(gameObject);

        UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 0);
        UIManager.UIEventNotify(UIEventType.UIChangeRotate, 0);
    }

    private void InitParams()
    {
        if (_parameterExtend != null)
        {
            Hashtable mTable = (Hashtable)_parameterExtend;
            mCallback = (Action<string>)mTable[KEY_EVENT_CALLBACK];
        }
    }

    private void OnInputContent()
    {
        string content = mInput.value;
    }

    protected override void OnHide()
    {
        base.OnHide();
        Clear();
    }

    protected override void Dispose()
    {
        base.Dispose();
    }

    private void Clear()
    {
        mInput.onChange.Clear();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        // The callback gets the trimmed value, so "  Neo " arrives as "Neo"; the notifications
        // with 1 are sent even when there is no callback.
        if (clickedObj.name.Equals("ButtonOk"))
        {
            if (mCallback != null)
            {
                string result = mInput.value.Trim();
                mCallback(result);
            }
            UIManager.UIEventNotify(UIEventType.AudioRolePauseBtn, 1);
            UIManager.UIEventNotify(UIEventType.UIChangeRotate, 1);

            UIManager.Instance.CloseUI(typeof(UI_Name).Name, true);

        }
        else if (clickedObj.name.Equals("ButtonRandom"))
        {
            mInput.value = GetRandomName(mSrc);
        }
    }

    private string[] mSrc = new string[]{"Neo",  "Shadow",  "Roller",  "King",  "Sandy",  "Don",  "Martin",  "Mikey",  "Winston",  "Alex",  "米小涛",  "小跟班",  "随风如云",  
        "柏拉图图",  "路人甲", "泷泽",  "萱萱",  "绯色琉璃",  "牛奶糖",  "荷包蛋", "肉小瘦",  "棉花糖",  "向乞丐求面包",  "桐少", "南笙几梦",  "锅大侠",  "战神",  "小海绵哟",  "倔强的小草",  "苍月" };

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so index runs from 0 to Length −
    /// 1; a null or empty array returns null. "ButtonRandom" can roll the same name again.
    /// </summary>
    private string GetRandomName(string[] array)
    {
        if (array == null || array.Length < 1)
            return null;

        int index = UnityEngine.Random.Range(0, array.Length);
        return array[index];
    }
}
