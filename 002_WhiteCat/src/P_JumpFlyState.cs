/*
 * Jump-flight. Enter locks pawn movement, hides the shadow, plays the flight animation scaled to
 * jumpTime and straightens the pawn. Run faces the model along its horizontal movement, and Exit
 * restores movement, shadow and facing.
 */
using UnityEngine;
using GameCommon;

public class P_JumpFlyState : P_BaseState
{

    private Transform cachedTransform;

    /// <summary>
    /// Flight time, used only to scale the animation speed; keep it positive.
    /// </summary>
    public float jumpTime = 1f;

    private Vector3 lastPos = Vector3.zero;

    public P_JumpFlyState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.enablePawnMove = false;
        lastPos = owner.transform.position;
        owner.PawnContorl.fallSpeed = 0f;
        owner.JumpingFlag = 0;
        owner.PawnContorl.EnableShadow(false);
        // The speed is 0.5 / jumpTime, so a jumpTime of 1 gives 0.5 and 2 gives 0.25.
        float animSpped = 0.5f / jumpTime;
        owner.AnimStats.JumpFlyAnimation2(animSpped);
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
        }
        AudioController.Instance.Play(SoundID.Fly);

        //人物的方向要转正，不然镜头会转
        if (owner.PawnContorl.pawnPitch != 0)
        {
            owner.PawnContorl.SetRotation(0);
            if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
                (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).SwicthToOtherSide(0);
        }
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (cachedTransform == null)
        {
            cachedTransform = owner.transform;
        }
        Vector3 dir = cachedTransform.position - lastPos;
        lastPos = cachedTransform.position;
        if (dir.x != 0f || dir.z != 0f)
            owner.AnimStats._animation.transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        }
        owner.PawnContorl.enablePawnMove = true;
        owner.PawnContorl.EnableShadow(true);
        owner.AnimStats._animation.transform.rotation = Quaternion.identity;

        // If still 2 at landing, this flag makes P_FallState skip the landing animation.
        owner.JumpingFlag = 2;
    }
}
