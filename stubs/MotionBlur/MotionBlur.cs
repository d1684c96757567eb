/*
 * Stand-in for Unity's standard-asset MotionBlur image effect: a camera component holding its
 * settings; nothing is rendered.
 */
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
    public float blurAmount = 0.8f;
    public bool extraBlur = false;
}
