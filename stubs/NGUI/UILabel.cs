/*
 * Stand-in for NGUI's UILabel: a widget holding its text and its outline style.
 */
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    public string text = "";
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
}
