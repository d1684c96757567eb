/*
 * Keeps the light dark until Time.time passes Delay, then plays the animation, repeating every
 * Duration seconds when Looping.
 */
using UnityEngine;

public class Art_LightDelay : MonoBehaviour {
	public float Delay;
	public bool Looping;
	public float Duration;
	void Start () {
		animation.Stop ();
		light.intensity=0;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time> Delay&&Delay!=-1)
		{
		animation.Play ();
		Delay=Delay+ Duration;
		if(Looping ==false)
		{
			Delay=-1;
		}
		}
	}
}
