/*
 * Flying state. Enter locks normal pawn movement, plays the flying animation and the fly sound,
 * and forces the camera to smooth its vertical follow; Exit undoes these.
 */
using UnityEngine;
using GameCommon;

public class P_FlyState : P_BaseState
{

    private GameObject effectObj;

    private Transform cachedTransform;

    private Vector3 lastPos = Vector3.zero;

    public P_FlyState(long id)
        : base(id)
    {
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.enablePawnMove = false;
        lastPos = owner.transform.position;
        owner.AnimStats.FlyingAnimation();
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = true;
        }
        AudioController.Instance.Play(SoundID.Fly);
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        if (cachedTransform == null)
        {
            cachedTransform = owner.transform;
        }
        // Faces the model along its horizontal movement since the last frame. With no x or z
        // change the last facing is kept, so no zero look vector is used.
        Vector3 dir = cachedTransform.position - lastPos;
        lastPos = cachedTransform.position;
        if (dir.x != 0f || dir.z != 0f)
            owner.AnimStats._animation.transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            (RuntimeGlobalValue.FollowCamera as FollowCamera_Normal).ForceSmoothY = false;
        }
        owner.PawnContorl.enablePawnMove = true;
        // Clears the facing set in Run so the model lines up with the player again.
        owner.AnimStats._animation.transform.rotation = Quaternion.identity;
        GameObject.Destroy(effectObj);
    }
}
