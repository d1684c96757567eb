using UnityEngine;
using System.Collections;

public class EnergyBoxControl : MonoBehaviour
{	// Use this for initialization
	void Start ()
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("y", 0.3);
		hash.Add ("time", 1f);
		hash.Add ("looptype", iTween.LoopType.pingPong);
		hash.Add ("easeType", iTween.EaseType.linear);
		hash.Add ("movetopath", false);
		iTween.RotateBy (gameObject, hash);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
