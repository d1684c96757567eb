/*
 * Parks the owner: Pawn movement and gravity stop until Exit turns them back on; the caller
 * chooses the animation.
 */
using UnityEngine;
/// <summary>
/// 停在原地等待,动画由调用者播放
/// </summary>
public class P_WaitState : P_BaseState
{
    public P_WaitState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.enablePawnMove = false;
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.enablePawnMove = true;
    }
}
