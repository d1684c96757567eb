/*
 * Gliding: the pawn starts from zero fall speed and falls under gravity 0.8 until it lands. Then
 * the state switches to running, and Exit restores default gravity.
 */
using UnityEngine;
using GameCommon;
public class P_GlidingState : P_BaseState
{

    public P_GlidingState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.fallSpeed = 0f;
        owner.PawnContorl.gravity = 0.8f;
        owner.AnimStats.GlidingAnimation();
        AudioController.Instance.Play(SoundID.StartGliding);
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (owner.PawnContorl.isGrounded)
        {
            owner.SetState((long)PlayerState.eRun);
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.gravity = Pawn.DefaultGravity;
    }
}
