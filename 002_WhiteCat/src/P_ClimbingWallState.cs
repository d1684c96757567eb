/*
 * Player state for clinging to a wall. On Enter it turns off gravity and the moving direction,
 * fixes fallSpeed at -2, picks an animation from the stored pitch, and makes the normal follow
 * camera smooth its vertical motion. On Exit it restores gravity and forward movement, turns the
 * pawn and camera to the pitch, removes any ClimbingWallControl and ends the forced smoothing.
 * SetParam supplies the pitch and should be called before Enter.
 */
using UnityEngine;
using DataTable;

public class P_ClimbingWallState : P_BaseState{
    float pitch;
    public P_ClimbingWallState(long id) : base(id) { }
    public void SetParam(float p)
    {
        pitch = p;
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.movingDir = Vector3.zero;
        owner.PawnContorl.useGravity = false;
        owner.PawnContorl.fallSpeed = -2f;
        owner.JumpingFlag = 0;
        // A pitch of exactly 180 selects the first climbing animation; any other value selects the
        // second.
        if (pitch == 180)
            owner.AnimStats.ClimbingAnimation01();
        else
            owner.AnimStats.ClimbingAnimation02();

        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (owner.PawnContorl.isGrounded)
        {
            // Touching the ground only swaps to the static animation; the state does not exit by
            // itself here.
            owner.AnimStats.StaticAnimation();
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.useGravity = true;
        owner.PawnContorl.movingDir = Vector3.forward;
        // The pitch set before Enter is reused here to rotate the pawn and flip the camera to the
        // other side.
        owner.PawnContorl.SetRotation(pitch);
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).SwicthToOtherSide(pitch);
        ClimbingWallControl climbControl = owner.GetComponent<ClimbingWallControl>();
        if (climbControl)
        {
            GameObject.Destroy(climbControl); 
        }
        // ForceSmoothY is cleared last, after the camera has been switched to the other side.
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
    }
}
