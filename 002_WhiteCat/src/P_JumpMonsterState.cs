/*
 * Launches the owner off a monster or spring at upward speed 6.5 under gravity 30, about 0.7 high,
 * leaving JumpingFlag at 1.
 */
using UnityEngine;
/// <summary>
/// 踩怪或弹簧弹起,之后还能再跳一次
/// </summary>
public class P_JumpMonsterState : P_JumpState
{
    public P_JumpMonsterState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpStartlevel = owner.transform.position.y;
        owner.JumpingFlag = 1;
        owner.PawnContorl.Jump(6.5f, 30f);
        owner.AnimStats.JumpAnimation01();
    }
}
