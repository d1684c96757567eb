/*
 * Hangs the local player on a chain line between two points and keeps it there until it leaves.
 * Begin stores the line ends, passes the direction and param to the chaining state, and starts
 * Checking. Checking first waits up to two seconds for the player to cross the hang height, then
 * snaps the player on. After that it watches each frame for a slide, for leaving the line's span,
 * or for falling back onto the line during a jump.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChainControl : MonoBehaviour 
{
    private UnitBehaviour pb;
	Transform mTrans;
	public Transform cachedTransform{
		get{
			if(mTrans==null){
				// Resolves to the local player's transform rather than this object's transform, so
				// the checks track the local player.
				mTrans = GameFlow.Instance.LocalPlayerObj.transform;
			}
			return mTrans;
		}
	}
    
    private Vector3 from = Vector3.zero;
    private Vector3 to = Vector3.zero;

    private float handOffset = 0.57f;
    private float headOffset = 0.1f;
    private Vector3 posInChain = Vector3.zero;
    public void Begin(List<Vector3> points , string param)
    {
        iTween.Stop(gameObject);
        from = points[0];
        to = points[1];
        OnBegin((to - from).normalized , param);
    }
    void OnBegin(Vector3 dir , string param)
    {
        pb = gameObject.GetComponent<UnitBehaviour>();
        var chainingState = pb.GetState((long)PlayerState.eChaining) as P_ChainingState;
        chainingState.SetParam(dir, param);
        StartCoroutine("Checking");
    }
    IEnumerator Checking()
    {
        var timer = Time.time;
        while (true)
        {
            // The hang point is the point Helper.GetOnlinePos derives from the line ends and the
            // player position, shifted back by headOffset (0.1) on x and lowered by handOffset
            // (0.57).
            posInChain = Helper.GetOnlinePos(from, to, cachedTransform.position) - new Vector3(headOffset, handOffset, 0);
            // Attach when the player crosses that height in the direction it is moving: below it
            // while falling, above it while rising.
            if (pb.PawnContorl.fallSpeed < 0)
            {
                if (cachedTransform.position.y < posInChain.y)
                    break;
            }
            if (pb.PawnContorl.fallSpeed >= 0)
            {
                if (cachedTransform.position.y > posInChain.y)
                    break;
            }
            yield return 0;
            // Gives up and removes the component if no crossing happens within two seconds.
            if (Time.time - timer > 2.0f)
            {
                Destroy(this);
                yield break;
            }
        }
        cachedTransform.position = posInChain;
        pb.SetState(PlayerState.eChaining);
        
        while (true)
        {
            if (pb.CurrentState == (long)PlayerState.eSlide)
            {
                Destroy(this);
                yield break;
            }
            posInChain = cachedTransform.position + Vector3.right * headOffset;
            // Leaving the from–to span ends the hang: the jump flag is cleared, the run state is
            // set with its default speed, and the object is nudged headOffset along x.
            if (Helper.IsBetweenTwo(from, to, posInChain) == false)
            {
                pb.JumpingFlag = 0;
                pb.SetState(PlayerState.eRun);
                (pb.GetState((long)PlayerState.eRun) as P_RunState).useDefaultSpeedFlag = true;
                transform.position = new Vector3(transform.position.x + headOffset, transform.position.y, transform.position.z);
                Destroy(this);
                yield break;
            }
            // During a jump, the player is caught again when falling below the line point, lowered
            // this time by handOffset only.
            if (pb.JumpingFlag > 0)
            {
                posInChain = Helper.GetOnlinePos(from, to, cachedTransform.position) + Vector3.down * handOffset;
                if (pb.PawnContorl.fallSpeed < 0)
                {
                    if (cachedTransform.position.y < posInChain.y)
                    {
                        cachedTransform.position = posInChain;
                        pb.SetState(PlayerState.eChaining);

                    }
                }
            }
            yield return 0;
        }
    }
}
