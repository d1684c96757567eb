using UnityEngine;
/// <summary>
/// 奖励关骑乘飞行:角色被冻结,由本状态向前移动
/// </summary>
public class P_RewardTimeState : P_BaseState
{
    public float speed = 10f;

    public P_RewardTimeState(long id)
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
