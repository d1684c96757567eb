/*
 * Leaderboard screen. Both loader components are required on the same object. On show it adds a
 * scale pop effect once and hides the menu part. It then takes the ranked list from the local
 * loader, including null separator rows, and hands it to the scroll list. Finally it scrolls to
 * the player's row. Hiding clears the list and restores the menu part.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UI_Rank_NetWorkLoader))]
[RequireComponent(typeof(UI_Rank_LocalLoader))]
public class UI_Rank : UIBase
{

    public AdvenceListContent scrollContent;

    private UI_Rank_LocalLoader mLocalLoader;
    private UI_Rank_NetWorkLoader mNetWorkLoader;

    private List<UI_Rank_ListItem.UI_Rank_ListItemData> mList;
    private int mMyIndex;

    protected override void Init()
    {
        base.Init();
        mLocalLoader = GetComponent<UI_Rank_LocalLoader>();
        mNetWorkLoader = GetComponent<UI_Rank_NetWorkLoader>();

    }

    protected override void OnShow()
    {
        base.OnShow();
        SetPopEffect();
        LoadData();

        UIManager.UIEventNotify(UIEventType.UIMenuPart, false);
    }

    private void LoadData()
    {
        mList = mLocalLoader.GetDataList();
        mMyIndex = mLocalLoader.GetMyIndex();
        // A negative index means the loader found no player entry, and then the scroll list is not
        // refilled.
        if (mMyIndex >= 0)
        {
            // setData takes plain objects, so the typed rows, nulls included, are copied into a
            // List<object>.
            List<object> dataList = new List<object>();
            for (int i = 0, j = mList.Count; i < j; i++)
            {
                dataList.Add(mList[i]);
            }
            scrollContent.setData(dataList);

            // Must follow setData so the newly created child rows exist. It resets their scale to
            // one, zeroes the content position and resets the scroll view.
            FixScrollListBug();

            SetCenterMe();
        }
    }

    private void SetPopEffect()
    {
        // The check keeps repeated shows from stacking UIScaleControl components.
        if (gameObject.GetComponent<UIScaleControl>() == null)
        {
            gameObject.AddComponent<UIScaleControl>();
        }
    }

    private void SetCenterMe()
    {
        // mMyIndex counts separator rows, so it matches positions in the scroll list.
        scrollContent.index = mMyIndex;
    }

    private void FixScrollListBug()
    {
        for (int i = 0, j = scrollContent.area.transform.childCount; i < j; i++)
        {
            scrollContent.area.transform.GetChild(i).transform.localScale = Vector3.one;
        }
        scrollContent.transform.localPosition = Vector3.zero;
        scrollContent.transform.position = Vector3.zero;
        scrollContent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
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
        if (mList != null)
        {
            // mList is the very list the local loader returned, so this also empties the loader's
            // stored result.
            mList.Clear();
        }

        UIManager.UIEventNotify(UIEventType.UIMenuPart, true);
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);

        if (clickedObj.name.Equals("ReturnButton"))
        {
            AudioController.Instance.Play(GameCommon.SoundID.UI_ButtonClick);
            UIManager.Instance.CloseUI(typeof(UI_Rank).Name);
        }
        else if (clickedObj.name.Equals("ButtonMe"))
        {
            SetCenterMe();
        }
        else if (clickedObj.name.Equals("ButtonRule"))
        {
            UIManager.Instance.ShowUI(typeof(UI_Rank_Rule).Name);
        }
    }
}
