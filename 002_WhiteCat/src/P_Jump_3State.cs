/*
 * Third jump: the second jump's launch (speed 5.34, gravity 20) with JumpingFlag 3, counted as a
 * jump but not a double jump.
 */
using UnityEngine;
using GameCommon;
public class P_Jump_3State : P_JumpState
{
    public P_Jump_3State(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpingFlag = 3;
        owner.PawnContorl.Jump(5.34f, 20f);
        owner.AnimStats.JumpAnimation01();
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 1);
    }
}
