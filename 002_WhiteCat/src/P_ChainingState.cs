/*
 * Player state that switches off normal pawn movement and slides the owner along a fixed direction
 * at a set speed. It plays one animation, then switches to a second one after a delay. SetParam
 * should be called before Enter, because Enter copies moveSpeed into the pawn controller.
 */
using UnityEngine;
using System.Collections;
using System;
using DataTable;

public class P_ChainingState : P_BaseState
{
    float moveSpeed = 4f;
    Vector3 moveDir = Vector3.zero;
    public P_ChainingState(long id) : base(id) { }
    public void SetParam(Vector3 dir, string speed)
    {
        if (!string.IsNullOrEmpty(speed))
            moveSpeed = System.Convert.ToSingle(speed);
        moveDir = dir;
    }

    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        owner.PawnContorl.enablePawnMove = false;
        owner.PawnContorl.fallSpeed = 0f;
        owner.PawnContorl.moveSpeed = moveSpeed;
        owner.JumpingFlag = 0;
        owner.StartCoroutine(OnEnter(owner));
    }

    IEnumerator OnEnter(UnitBehaviour owner)
    {
        owner.AnimStats.ChainingAnimation02();
        yield return new WaitForSeconds(1.067f);
        // The state may change during the 1.067 s wait, so the second animation plays only if the
        // owner is still chaining.
        if (owner.CurrentState == (long)PlayerState.eChaining)
        {
            owner.AnimStats.ChainingAnimation();
        }
    }

    public override void Run(UnitBehaviour owner)
    {
        base.Run(owner);
        // Scaling by deltaTime makes movement per second, e.g. dir (1,0,0) at speed 4 moves 4
        // units each second.
        owner.transform.Translate(moveDir * moveSpeed * Time.deltaTime);
    }

    public override void Exit(UnitBehaviour owner)
    {
        base.Exit(owner);
        // Only enablePawnMove is restored here; fallSpeed and moveSpeed stay as Enter set them.
        owner.PawnContorl.enablePawnMove = true;
    }
}
