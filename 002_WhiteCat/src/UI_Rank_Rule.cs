/*
 * Rules panel that moves itself in front of other widgets when shown and closes itself when the
 * ButtonOk child is clicked; its other lifecycle overrides only call the base class.
 */
using UnityEngine;
using GameCommon;

public class UI_Rank_Rule : UIBase 
{
    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
        NGUITools.BringForward(gameObject);
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        //单击了确定
        if (clickedObj.name.Equals("ButtonOk"))
        {
            UIManager.Instance.CloseUI(typeof(UI_Rank_Rule).Name,true);
        }
    }

    protected override void Dispose()
    {
        base.Dispose();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
