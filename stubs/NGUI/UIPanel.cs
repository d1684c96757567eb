/*
 * Stand-in for NGUI's UIPanel: the holder of widgets with its clipping rectangle
 * (centre x, centre y, width, height) and its alpha.
 */
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange = Vector4.zero;
    public float alpha = 1f;
}
