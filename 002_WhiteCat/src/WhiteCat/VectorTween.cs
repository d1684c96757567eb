/*
 * Options for vector tweens: time source, which update loop drives them, wrap behaviour, easing
 * curve and rotation handling.
 */
using UnityEngine;

namespace WhiteCat
{
    #region VectorTween
    public enum TimeLine
    {
        Normal,
        Unscaled
    }
    
    public enum UpdateMode
    {
        /// <summary>
        /// Member names match Unity's Update, FixedUpdate and LateUpdate per-frame callbacks.
        /// </summary>
        Update,
        FixedUpdate,
        LateUpdate
    }
    
    public enum WrapMode
    {
        Once,
        Loop,
        PingPong,
        ClampForever
    }

    public enum TweenMethod
    {
        /// <summary>
        /// CustomCurve is set to -1 so Linear stays at zero, the default, and the built-in curves
        /// keep values counted from zero.
        /// </summary>
        CustomCurve = -1,
        Linear,
        Square,
        Random,
        EaseIn,
        EaseOut,
        EaseInEaseOut,
        EaseInStrong,
        EaseOutStrong,
        EaseInEaseOutStrong,
        BackInEaseOut,
        EaseInBackOut,
        BackInBackOut,
        Triangle,
        Parabolic,
        Bell,
        Sine
    }

    public enum RotationMode
    {
        Ignore,
        ConstantUp,
        SlerpNodes,
        MinimizeDelta
    }
    #endregion
}
