/*
 * Variant of UI_Rank that, after the base show, moves the list area's x to half the clip range's w
 * component plus 75. For example, w = 600 gives x = 375; y and z are kept.
 */
using UnityEngine;

public class UI_Rank_Loading : UI_Rank
{
    protected override void Init()
    {
        base.Init();
    }

    protected override void OnShow()
    {
        base.OnShow();
        UIScrollView view = scrollContent.transform.parent.GetComponent<UIScrollView>();
        float widthHalf = view.panel.clipRange.w / 2;
        float y = scrollContent.area.transform.localPosition.y;
        float z = scrollContent.area.transform.localPosition.z;
        scrollContent.area.transform.localPosition = new Vector3(widthHalf + 75f, y, z);
    }

}
