using UnityEngine;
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
        AudioController.Instance.Play(SoundID.SKATING);
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (owner.PawnContorl.isGrounded)
        {
            owner.SetState((long)StateID.RUN_P);
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.gravity = 9.8f;
    }
}
