/*
 * Slide: the owner's controller is halved in height for 0.8 s, then the state goes back to
 * running, or falls if the ground goes first; Exit restores the saved shape either way.
 */
using UnityEngine;
/// <summary>
/// 下铲:碰撞体压低一段时间后继续跑
/// </summary>
public class P_SlideState : P_BaseState
{
    private const float slideTime = 0.8f;
    private float timer;
    private float height;
    private Vector3 center;

    public P_SlideState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        timer = 0f;
        CharacterController controller = owner.PawnContorl;
        height = controller.height;
        center = controller.center;
        controller.height = height * 0.5f;
        // Lowering the centre by a quarter of the old height keeps the bottom in place: height 2,
        // centre 1 becomes height 1, centre 0.5, bottom still 0.
        controller.center = center - Vector3.up * height * 0.25f;
        owner.AnimStats.SlideAnimation();
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        timer += Time.deltaTime;
        if (timer > slideTime)
        {
            owner.SetState((long)PlayerState.eRun);
        }
        else if (!owner.PawnContorl.isGrounded && owner.PawnContorl.fallSpeed < -2f)
        {
            owner.SetState((long)PlayerState.eFall);
        }
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        CharacterController controller = owner.PawnContorl;
        controller.height = height;
        controller.center = center;
    }
}
