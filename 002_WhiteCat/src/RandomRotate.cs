using UnityEngine;

public class RandomRotate : MonoBehaviour {

	private Vector3 rotateAxis;
	public float rotateSpeed;

	// Use this for initialization
	void Start () {
		rotateAxis = Random.rotationUniform.eulerAngles;
		rotateSpeed = Random.Range(0.1f,1f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(rotateAxis * Time.deltaTime, rotateSpeed);
	}
}
