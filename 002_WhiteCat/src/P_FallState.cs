/*
 * Falling state. Enter sets the falling animation and gravity 20, and Run switches to running on
 * landing. Exit restores zero fall speed, default gravity and normal camera smoothing.
 */
using UnityEngine;
using System.Collections;
public class P_FallState : P_BaseState
{
    private FollowCamera_Normal _camera;

    private Transform cachedTranform;
    private float lastJumpFlag;
    /// <summary>
    /// Set on landing, so Run starts the landing sequence only once and leaves the camera alone
    /// afterwards.
    /// </summary>
    private bool isExiting = false;

    public P_FallState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.AnimStats.JumpAnimation05();
        owner.PawnContorl.gravity = 20;
        _camera = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal;
        cachedTranform = owner.transform;
        isExiting = false;
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);

        if (isExiting == false)
        {
            if (owner.PawnContorl.isGrounded)
            {
                isExiting = true;
                lastJumpFlag = owner.JumpingFlag;
                owner.SetState((long)PlayerState.eRun);
                owner.AnimStats.StopAnimation();
                owner.StartCoroutine(CheckExiting(owner));
            }
        }
        
        if (isExiting == false)
        {
            // Below the height where the jump started (set by P_Jump_1State), the camera is forced
            // to smooth its vertical follow.
            if (cachedTranform.position.y < owner.JumpStartlevel)
            {
                if (_camera)
                {
                    _camera.ForceSmoothY = true;
                }
            }
        }
    }

    IEnumerator CheckExiting(UnitBehaviour owner)
    {
        EffectAssetManager.CreateEffect("luodi_yanchen_all", owner.transform.position, (o) => { EffectAssetManager.DestroyEffect(o, 1f); });
        // P_JumpFlyState sets JumpingFlag 2 on exit. For flags 2 and 3 the landing animation and
        // its 0.3 second pause are skipped.
        if (lastJumpFlag == 2 || lastJumpFlag == 3)
        {

        }
        else
        {
            owner.JumpingFlag = 0;
            owner.AnimStats.JumpAnimation03();
            yield return new WaitForSeconds(0.3f);
        }

        // The run animation starts only if no other state was entered during the pause.
        if (owner.CurrentState == (long)PlayerState.eRun)
        {
            owner.AnimStats.RunAnimation();
        }
        
        yield return null;
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        owner.PawnContorl.fallSpeed = 0f;
        owner.PawnContorl.gravity = Pawn.DefaultGravity;

        if (_camera)
        {
            _camera.ForceSmoothY = false;
        }
    }
}
