/*
 * Once Delay seconds pass after Start, pulses the light on a cosine; after Delay plus duration,
 * lowers it by FadeOut each frame.
 */
using UnityEngine;

public class Art_LightControl : MonoBehaviour {
	public float duration = -1f;
	public float rate = 0.5f;
	public float intensity = 2f;
	public float Interval = 1f;
	public float Delay;
    public float FadeOut = 0.1f;
	float timer;
	float newduration;
	void Start () {
		timer = Time.time;	
        newduration = duration + Delay;
        light.intensity = 0; 
        if ( Interval <= 0 ) {
            Interval = 0.1f;
        }
	}
	
	// Update is called once per frame
	void Update () {
		// The cosine repeats every rate seconds; defaults give 2 ± 1, so 1 to 3.
		float time = Time.time / rate * 2 * Mathf.PI;
		float cosTime = Mathf.Cos(time) * Interval + intensity;
		if ( Time.time - timer > Delay) {
			if ( duration == -1|| duration== 0)
                light.intensity = cosTime;
			if ( Time.time - timer < newduration ){
				light.intensity = cosTime;
			}
            		
			if ( duration > 0 && Time.time - timer > newduration && light.intensity > 0)
            {
                light.intensity -= FadeOut;
            }
		}
	}
}
