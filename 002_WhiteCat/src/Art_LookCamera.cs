/*
 * Turns the object toward the main camera every frame, in the editor too; limitAxis "x", "y" or
 * "z" keeps the object's own coordinate there.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Art_LookCamera : MonoBehaviour {
	// Use this for initialization
	
	void Start () {
	
	}
	
	public string limitAxis;
	// Update is called once per frame
	void Update () {
		Vector3 tgtpos = Vector3.zero;
		Vector3 campos = Camera.main.transform.position;
		// Matching is case-sensitive after trimming; other values aim straight at the camera.
		if(string.IsNullOrEmpty(limitAxis)){
			tgtpos = campos;
		}else if(limitAxis.Trim() == "x"){
			tgtpos = new Vector3( transform.position.x , campos.y , campos.z );
		}else if(limitAxis.Trim() == "y"){
			tgtpos = new Vector3( campos.x , transform.position.y , campos.z );
		}else if(limitAxis.Trim() == "z"){
			tgtpos = new Vector3( campos.x , campos.y , transform.position.z );
		}else{
			tgtpos = campos;
		}
		transform.LookAt(tgtpos);
	}
}
