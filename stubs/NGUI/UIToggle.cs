/*
 * Stand-in for NGUI's UIToggle: a check box holding its state. Toggles of the same group (not 0)
 * work as radio buttons: checking one unchecks the others. A value set before Start is the state
 * the toggle starts with (startsActive).
 */
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> mList = new List<UIToggle>();

    public int group = 0;
    public bool startsActive = false;

    bool mIsActive = false;
    bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            Set(value);
        }
    }

    public bool isChecked
    {
        get { return value; }
        set { this.value = value; }
    }

    void OnEnable()
    {
        mList.Add(this);
    }

    void OnDisable()
    {
        mList.Remove(this);
    }

    void Start()
    {
        mStarted = true;
        Set(startsActive);
    }

    void Set(bool state)
    {
        mIsActive = state;
        if (!state || group == 0) return;

        for (int i = 0; i < mList.Count; ++i)
        {
            UIToggle other = mList[i];
            if (other != this && other != null && other.group == group)
            {
                other.mIsActive = false;
                if (!other.mStarted) other.startsActive = false;
            }
        }
    }

    /// <summary>
    /// A click checks the toggle, or unchecks it when it is not part of a group.
    /// </summary>
    internal void OnClickFlip()
    {
        value = group == 0 ? !value : true;
    }
}
