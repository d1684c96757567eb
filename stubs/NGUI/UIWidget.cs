/*
 * Stand-in for NGUI's UIWidget: the base of labels and sprites. It holds what a widget shows
 * (colour, alpha, depth, size); nothing is drawn.
 */
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth = 0;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>
    /// Sizes the widget to its picture; without art the size stays as it is.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}
