/*
 * Swings the material float "_AlphaSpeed" between MaxAlphaSpeed and MixAlphaSpeed: each frame
 * m_AlphaSpeed eases toward one end, starting toward MaxAlphaSpeed, and within 0.1 of it the
 * MaxAlpha/MixAlpha flags turn it back.
 */
using UnityEngine;

public class Art_AlphaControl : MonoBehaviour {
	public float MixAlphaSpeed;
	public float MaxAlphaSpeed=5f;
	public float AlphaTimeSpeed=1f;
	private float yVelocity;
	private float m_AlphaSpeed=1f;
	private bool MaxAlpha;
	private bool MixAlpha;
	void Start ()
	{
		MaxAlpha=true ;
		MixAlpha =false;
	}
	
	
	// Update is called once per frame
	void AlphaControlupdate () {
		// Within 0.1 of an end the direction turns; e.g. ends 5 and 0, step factor 0.02, 4.95 lerps
		// to 4.851.
		if(Mathf.Abs(m_AlphaSpeed- MaxAlphaSpeed)<=0.1f)
		{
			m_AlphaSpeed=Mathf.Lerp(m_AlphaSpeed,MixAlphaSpeed,Time.smoothDeltaTime * AlphaTimeSpeed);	
			renderer.material.SetFloat("_AlphaSpeed",m_AlphaSpeed);
			MixAlpha =true;
			MaxAlpha=false;
		}
		if(Mathf.Abs(m_AlphaSpeed-MaxAlphaSpeed)>=0.1f&& MixAlpha)
		{
			m_AlphaSpeed=Mathf.Lerp(m_AlphaSpeed,MixAlphaSpeed,Time.smoothDeltaTime * AlphaTimeSpeed);	
			renderer.material.SetFloat("_AlphaSpeed",m_AlphaSpeed);
			
		}
		if(Mathf.Abs(m_AlphaSpeed- MixAlphaSpeed)<=0.1f)
		{
			m_AlphaSpeed=Mathf.Lerp(m_AlphaSpeed,MaxAlphaSpeed,Time.smoothDeltaTime * AlphaTimeSpeed);	
			renderer.material.SetFloat("_AlphaSpeed",m_AlphaSpeed);
			MaxAlpha=true;
			MixAlpha=false;
		}
		if(Mathf.Abs(m_AlphaSpeed-MixAlphaSpeed)>=0.1f&& MaxAlpha)
		{
			m_AlphaSpeed=Mathf.Lerp(m_AlphaSpeed,MaxAlphaSpeed,Time.smoothDeltaTime * AlphaTimeSpeed);	
			renderer.material.SetFloat("_AlphaSpeed",m_AlphaSpeed);
			
		}

		
	}
	
	void Update () {
		AlphaControlupdate ();

	}
}
