/*
 * Stand-in for NGUI's UIButton: whether the button takes clicks, the sprite it shows when idle, and
 * the delegates a click runs (UICamera.Click runs them).
 */
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite = "";
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] bool mIsEnabled = true;

    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; }
    }
}
