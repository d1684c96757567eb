/*
 * Keeps a block running ahead of the local player until it destroys itself after seven seconds.
 * LateUpdate copies the player's x and sets z to the player's z plus a lead that Update shrinks.
 */
using UnityEngine;

public class RandomBlockControl : MonoBehaviour {

	private PlayerBehaviour followTarget;

	private ScenceInteractItem randomItem;

	private float speed = 7f;

	private float destoryTime = 7f;
	
	void Start () {
		followTarget = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
		Animation anim = gameObject.GetComponentInChildren<Animation>();
		if(anim && anim["run"] != null){
			anim.Play("run");
			anim["run"].wrapMode = WrapMode.Loop;
			anim["run"].speed = 1f;
		}
	}

	void Update(){
		// The lead starts at 7 and reaches zero near 4.1 s. It is about -4.9 when the block is
		// destroyed at 7 s.
		speed -= Time.deltaTime * 1.7f;
		destoryTime -= Time.deltaTime;
		if(destoryTime < 0){
			Destroy(gameObject);
		}
	}

	void LateUpdate () {
		if(followTarget){
			gameObject.transform.position = new Vector3(
				followTarget.gameObject.transform.position.x,
				gameObject.transform.position.y,
				followTarget.gameObject.transform.position.z + speed
				);
		}
	}
}
