/*
 * Forces a fall: it requests the fall state, then sets gravity to 19.6 and a downward fall speed
 * of 5.
 */
using UnityEngine;
public class P_FallForceState : P_BaseState
{
    public P_FallForceState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.SetState((long)PlayerState.eFall);
        owner.PawnContorl.gravity = 19.6f;
        owner.PawnContorl.fallSpeed = -5;
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }
}
