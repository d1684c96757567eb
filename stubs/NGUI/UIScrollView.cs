/*
 * Stand-in for NGUI's UIScrollView: the scrolled area of a panel. Nothing is dragged without a
 * screen, so the content never moves and ResetPosition has nothing to put back.
 */
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public void ResetPosition()
    {
    }
}
