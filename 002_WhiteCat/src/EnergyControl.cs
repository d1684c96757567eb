using UnityEngine;
using System.Collections;

public class EnergyControl : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Hashtable hash = new Hashtable();
		hash.Add("y",0.1);
		hash.Add("time",1f);
		hash.Add("looptype",iTween.LoopType.pingPong);
		hash.Add("easeType",iTween.EaseType.linear);
		hash.Add("movetopath",false);
		iTween.MoveBy(gameObject , hash);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
