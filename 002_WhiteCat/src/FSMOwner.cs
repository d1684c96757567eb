/*
 * A MonoBehaviour base that owns an FSMManager for itself and drives it from Unity's frame loop.
 * Awake builds the machine with this component as owner, and Update calls Run each frame. The
 * other members forward to the machine and do nothing, or return null or -1, while it is missing.
 */
using UnityEngine;

/// <summary>
/// 状态机策划拥有者
/// </summary>
public class FSMOwner<T> : MonoBehaviour
{
    //============================================================
    protected FSMManager<T> _FSM;

    //============================================================
    public virtual void Awake()
    {
        // A subclass overriding Awake must call this base, or _FSM stays null and the forwarders
        // do nothing.
        SetUpFSM();
    }

    public virtual void Update()
    {
        if (_FSM != null)
            _FSM.Run();
    }

    protected virtual void SetUpFSM()
    {
        // The double cast throws InvalidCastException unless T is this component's own class or a
        // base of it.
        if(_FSM == null)
             _FSM = new FSMManager<T>((T)(object)this);
    }

    public void PerformTransition(long eventId)
    {
        if (_FSM != null)
            _FSM.PerformTransition(eventId);
    }

    public void AddTransition(long fromStateID, long toStateID)
    {
        if (_FSM != null)
            _FSM.AddTransition(fromStateID, toStateID);
    }

    public void RemoveTransition(long eventID, long fromStateID)
    {
        if (_FSM != null)
            _FSM.RemoveTransition(eventID, fromStateID);
    }

    public void AddState(FSMState<T> state)
    {
        if (_FSM != null)
            _FSM.AddState(state);
    }

	public void SetState(long stateID)
	{
		if (_FSM != null)
			_FSM.SetCurrentState(stateID);
	}

    public FSMState<T> GetState(long stateID)
	{
		FSMState<T> state = null;
		if (_FSM != null)
			state = _FSM.TryGetState(stateID);
		return state;
	}

    public long GetLastState()
    {
        return _FSM.GetLastState();
    }

	public long CurrentState
	{
		get { return _FSM != null ? _FSM.CurrentState : -1; }
	}
}
