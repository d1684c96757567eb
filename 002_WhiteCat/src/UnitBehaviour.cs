/*
 * The owner of a player's state machine. Awake fetches the Pawn and the animation controller of
 * its object and registers one P_* state for each PlayerState the game enters; Update runs the
 * current state. JumpingFlag counts the jumps in the air (0 on the ground, -1 in water) and
 * JumpStartlevel is the height the last jump started from.
 */
using UnityEngine;

public class UnitBehaviour : FSMOwner<UnitBehaviour>
{
    public Pawn PawnContorl { get; private set; }
    public PlayerAnimationController AnimStats { get; private set; }

    /// <summary>
    /// 跳跃段数 0:地面 1,2,3:几段跳 -1:水中
    /// </summary>
    public int JumpingFlag;
    public float JumpStartlevel;

    public override void Awake()
    {
        PawnContorl = GetComponent<Pawn>();
        AnimStats = GetComponent<PlayerAnimationController>();
        base.Awake();
    }

    protected override void SetUpFSM()
    {
        base.SetUpFSM();
        AddState(new P_RunState((long)PlayerState.eRun));
        AddState(new P_Jump_1State((long)PlayerState.eJump_1));
        AddState(new P_Jump_2State((long)PlayerState.eJump_2));
        AddState(new P_Jump_3State((long)PlayerState.eJump_3));
        AddState(new P_JumpMonsterState((long)PlayerState.eJump_Monster));
        AddState(new P_SlideState((long)PlayerState.eSlide));
        AddState(new P_StandState((long)PlayerState.eStand));
        AddState(new P_FlyState((long)PlayerState.eFly));
        AddState(new P_JumpFlyState((long)PlayerState.eJumpFly));
        AddState(new P_GlidingState((long)PlayerState.eGliding));
        AddState(new P_DeadState((long)PlayerState.eDead));
        AddState(new P_FallState((long)PlayerState.eFall));
        AddState(new P_FallForceState((long)PlayerState.eFallForce));
        AddState(new P_TravelTimeState((long)PlayerState.eTimetravel));
        AddState(new P_ChainingState((long)PlayerState.eChaining));
        AddState(new P_ClimbingWallState((long)PlayerState.eClimbingWall));
        AddState(new P_RewardTimeState((long)PlayerState.eRewardTime));
        AddState(new P_WaitState((long)PlayerState.eWait));
    }

    public void SetState(PlayerState state)
    {
        SetState((long)state);
    }
}
