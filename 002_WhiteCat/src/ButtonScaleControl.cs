/*
 * Gives a pressed button a short squash-and-bounce using NGUI TweenScale. Start caches the
 * transform and its resting scale once. OnPress chains three tweens (shrink, overshoot, settle),
 * with an upspringTime wait between them. OnDisable snaps any running tween back to the resting
 * scale.
 */
using UnityEngine;
using System.Collections;

public class ButtonScaleControl : MonoBehaviour {
    private Transform tweenTarget;
    public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);

	public Vector3 bigger = new Vector3(1.05f, 1.05f, 1.05f);

    public float duration = 0.05f;

	public float upspringTime = 0.05f;

    protected Vector3 mScale;
    protected bool mStarted = false;

	bool isPlaying = false;

	// Use this for initialization
	void Start() {
		tweenTarget = this.gameObject.transform;
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
		}

	}

    void OnDisable()
    {
	    if (mStarted && tweenTarget != null)
	    {
		    TweenScale ts = tweenTarget.GetComponent<TweenScale>();
		    if (ts != null)
		    {
			    ts.value = mScale;
			    ts.enabled = false;
		    }
	    }
    }

	/// <summary>
	/// With mScale (2,2,2) the steps go to (1.9,1.9,1.9), then to bigger as given,
	/// (1.05,1.05,1.05), because that step does not multiply by mScale, then back to (2,2,2); a
	/// release (isPressed false) starts no tween.
	/// </summary>
	IEnumerator OnPress(bool isPressed){
		if(isPlaying){
			yield return null;
		}
		
		if (enabled && isPressed) {
			isPlaying = true;
			if (!mStarted)
			{
				this.Start();
			}
			
			TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : Vector3.one);

			yield return new WaitForSeconds(upspringTime);

			isPressed = false;

			TweenScale.Begin(tweenTarget.gameObject, duration,!isPressed ?  bigger : Vector3.one);

			yield return new WaitForSeconds(upspringTime);

			TweenScale.Begin(tweenTarget.gameObject, duration, !isPressed ? mScale : Vector3.one);

			isPlaying = false;
			
		}
	}

}
