/*
 * Plays a two-second alpha fade when shown, fading in when the show parameter is true and out when
 * it is false.
 */
using UnityEngine;

public class UI_SplashScreen : UIBase
{

    public TweenAlpha _TweenAlpha;

    protected override void OnShow()
    {
        base.OnShow();
        // Ignoring time scale keeps the fade running while the game's time scale is 0.
        _TweenAlpha.ignoreTimeScale = true;
        if ((bool)_parameterExtend)
        {
            _TweenAlpha.from = 0;
            _TweenAlpha.to = 1;
        }else
        {
            _TweenAlpha.from = 1;
            _TweenAlpha.to = 0;
        }
        // The tween is rewound before Play so a reused screen always starts from its from value.
        _TweenAlpha.ResetToBeginning();
        _TweenAlpha.Play(true);
        _TweenAlpha.duration = 2.0f;
    }

    public void OnFinished()
    {
    }
}
