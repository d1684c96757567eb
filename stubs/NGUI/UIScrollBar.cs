/*
 * Stand-in for NGUI's UIScrollBar: a scroll bar holding its value between 0 and 1.
 */
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue = 0f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
