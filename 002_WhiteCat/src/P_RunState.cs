/*
 * Running on the ground: Enter hands movement and gravity back to the Pawn and clears the jump
 * stage; each frame Run restores the default speed once when asked, then switches to falling once
 * the ground is gone.
 */
using UnityEngine;
public class P_RunState : P_BaseState
{
    /// <summary>
    /// 下一帧恢复默认速度(离开铁链时)
    /// </summary>
    public bool useDefaultSpeedFlag = false;

    public P_RunState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpingFlag = 0;
        owner.PawnContorl.enablePawnMove = true;
        owner.PawnContorl.useGravity = true;
        owner.AnimStats.RunAnimation();
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (useDefaultSpeedFlag)
        {
            useDefaultSpeedFlag = false;
            owner.PawnContorl.moveSpeed = Pawn.DefaultSpeed;
        }

        //脚下踩空
        if (!owner.PawnContorl.isGrounded && owner.PawnContorl.fallSpeed < -2f)
        {
            owner.SetState((long)PlayerState.eFall);
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }
}
