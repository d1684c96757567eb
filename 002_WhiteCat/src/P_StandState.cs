/*
 * Holds the owner in place by zeroing its move speed while gravity still acts; Exit sets the
 * default speed 3, not any earlier speed-up.
 */
using UnityEngine;
/// <summary>
/// 原地站立(对话,变身)
/// </summary>
public class P_StandState : P_BaseState
{
    public P_StandState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.moveSpeed = 0f;
        owner.AnimStats.StandAnimation();
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.moveSpeed = Pawn.DefaultSpeed;
    }
}
