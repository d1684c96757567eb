/*
 * Swaps the totem's fire child for its ring child once the local player is within three units of
 * it on z.
 */
using UnityEngine;

public class FireTotemControl : MonoBehaviour {
    
    private Transform playerObj;

    private float atkDistance = 3f;

	// Use this for initialization
	void Start () {
        playerObj = GameFlow.Instance.LocalPlayerObj.transform;
	}
	
	// Update is called once per frame
	void Update () {
        // This also holds after the player has passed the totem, and the swap repeats every frame.
        if (transform.position.z - playerObj.position.z < atkDistance)
        {
            transform.FindChild("monster_04_firetotem_fire").gameObject.SetActive(false);
            transform.FindChild("monster_04_firetotem_huohuan").gameObject.SetActive(true);
        }
	}
}
