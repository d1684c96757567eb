/*
 * Flight: each frame the state itself moves the owner forward along world Z at speed units a
 * second and reports the step through OnMoveDelta, so distance counting goes on.
 */
using UnityEngine;
/// <summary>
/// 穿越:角色被冻结,由本状态按speed向前移动
/// </summary>
public class P_TravelTimeState : P_BaseState
{
    public float speed = 20f;

    public P_TravelTimeState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpingFlag = 0;
        owner.AnimStats.FlyingAnimation();
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        Vector3 delta = Vector3.forward * speed * Time.deltaTime;
        // Moving the transform directly skips the CharacterController, so this step ignores
        // collisions and the pawn's turn.
        owner.transform.position += delta;
        if (owner.PawnContorl.OnMoveDelta != null)
        {
            owner.PawnContorl.OnMoveDelta(delta);
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }
}
