/*
 * Changes the local player's speed around a water cart. Stepping on replaces a moveSpeed of
 * exactly 3 with -0.7. Stepping off restores default movement 0.1 seconds later, but only if the
 * speed is still exactly -0.7.
 */
using UnityEngine;
using System.Collections;

public class WatercartControl : MonoBehaviour {
    private PlayerBehaviour pb;
    
    void Start()
    {
        pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
    }

    /// <summary>
    /// Builds an invisible cube under the same parent and at the same position, whose collider
    /// matches the cart's but is 0.5 smaller in y.
    /// </summary>
    void MakeRoad()
    {
        GameObject Ground = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Ground.transform.parent = gameObject.transform.parent;
        Ground.transform.position = gameObject.transform.position;
        Ground.renderer.enabled = false;
        Ground.GetComponent<BoxCollider>().size = gameObject.GetComponent<BoxCollider>().size +
                                                  new Vector3(0, -0.5f, 0);
        Ground.GetComponent<BoxCollider>().center = gameObject.GetComponent<BoxCollider>().center;
    }

    public void OnStepCart()
    {
        if (pb.PawnContorl.moveSpeed == 3f)
        {
            pb.PawnContorl.moveSpeed = -0.7f;
        }
    }

    public void OutStepCart()
    {
        if (pb.PawnContorl.moveSpeed == -0.7f)
        {
            StartCoroutine("SpeedTranstion");
        }
    }

    IEnumerator SpeedTranstion()
    {
        yield return new WaitForSeconds(0.1f);
        pb.PawnContorl.MoveDefault(-1f);
    }
    
}
