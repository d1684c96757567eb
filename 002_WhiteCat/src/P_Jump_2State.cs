/*
 * Second jump: sets JumpingFlag 2 and relaunches at upward speed 5.34 under gravity 20 (about 0.71
 * higher), counting one jump and one double jump for tasks.
 */
using UnityEngine;
using GameCommon;
public class P_Jump_2State : P_JumpState
{
    public P_Jump_2State(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.JumpingFlag = 2;
        owner.PawnContorl.Jump(5.34f, 20f);
        owner.AnimStats.JumpAnimation01();
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 1);
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.DoubleJumpTimes, 1);
    }
}
