/*
 * Base player state for the state machine; Enter stores the owning UnitBehaviour in _pb for
 * subclasses.
 */
using UnityEngine;
using DataTable;
using AssetPipeline;

public class P_BaseState : FSMState<UnitBehaviour>
{
	protected UnitBehaviour _pb;
    public P_BaseState(long id) : base(id) { }
    public override void Enter(UnitBehaviour owner)
    {
        base.Enter(owner);
        _pb = owner;
    }
}
