/*
 * Puts the player into the wall-climbing state for a wall item and returns it to running once it
 * has left the wall and landed. Begin sets the state and the height bounds, and the Checking
 * coroutine runs both waits in order.
 */
using UnityEngine;
using System.Collections;

public class ClimbingWallControl : MonoBehaviour {
    private UnitBehaviour pb;
    private Transform wallTrans;

    private float wallBottom;
    private float wallTop;
    public void Begin(ScenceInteractItem si)
    {
        pb = gameObject.GetComponent<UnitBehaviour>();
        float angle = 0;
        // Only front and back contacts are climbable; any other side removes the component at
        // once.
        if (si.touchSide == ScenceInteractItem.TouchSide.Forward)
        {
            angle = 0;
        }
        else if (si.touchSide == ScenceInteractItem.TouchSide.Back)
        {
            angle = 180;
        }
        else
        {
            Destroy(this);
            return;
        }
        wallTrans = si.transform;
        // The bounds are taken in the wall's local space from its collider height. For a height of
        // 4, the band runs from -2.25 to 1.9.
        wallBottom = -si.colliderSize.y * 0.5f - 0.25f;
        wallTop = si.colliderSize.y * 0.5f - 0.1f;

        (pb.GetState((long)PlayerState.eClimbingWall) as P_ClimbingWallState).SetParam(angle);
        pb.SetState(PlayerState.eClimbingWall);
        StartCoroutine("Checking");
    }
    IEnumerator Checking()
    {
        while (true)
        {
            float playerY = wallTrans.InverseTransformPoint(pb.transform.position).y;
            if (playerY < wallBottom || playerY > wallTop)
            {
                pb.PawnContorl.useGravity = true;
                break;
            }
            yield return 0;
        }
        while (true)
        {
            if (pb.PawnContorl.isGrounded)
            {
                // One frame passes after landing before the jump flag and angle are reset and the
                // run state is set.
                yield return 0;
                pb.JumpingFlag = 0;
                (pb.GetState((long)PlayerState.eClimbingWall) as P_ClimbingWallState).SetParam(0);
                pb.SetState(PlayerState.eRun);
                yield break;
            }
            yield return 0;
        }
    }
}
