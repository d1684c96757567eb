/*
 * Jump states. P_Jump_1State spawns a small takeoff dust; other jump states spawn a different dust
 * and play a jump sound. All switch to falling once fallSpeed turns negative, and P_Jump_1State
 * also launches the jump.
 */
using UnityEngine;
using GameCommon;
public class P_JumpState : P_BaseState
{
    public P_JumpState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        if (this is P_Jump_1State)
        {
           EffectAssetManager.CreateEffect("up01_yanchen_all", owner.transform.position, (o) => { EffectAssetManager.DestroyEffect(o, 1f); });
        }
        else
        {
            AudioController.Instance.Play(SoundID.Jump2);
            EffectAssetManager.CreateEffect("up02_yanchen_all", owner.transform.position, (o) => { EffectAssetManager.DestroyEffect(o, 1f); });
        }
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        // A negative fallSpeed means the jump has passed its top.
        if (owner.PawnContorl.fallSpeed < 0)
        {
            owner.SetState((long)PlayerState.eFall);
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }
}

public class P_Jump_1State : P_JumpState
{
    private bool startFall;
    public P_Jump_1State(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        // P_FallState reads this start height to decide when to force camera smoothing;
        // JumpingFlag 1 marks a first jump.
        owner.JumpStartlevel = owner.transform.position.y;
        owner.JumpingFlag = 1;
        owner.PawnContorl.Jump(8, 30f);
        owner.AnimStats.JumpAnimation01();
        GlobalEvent.NotifyTaskChanged(TaskData.eTaskConditionType.JumpTimes, 1);
        startFall = false;
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
    }
}
