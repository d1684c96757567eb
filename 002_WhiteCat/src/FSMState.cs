/*
 * The base for one machine state: an ID, the Check, Enter, Run and Exit hooks that subclasses
 * override, and a list of target IDs this state may move to. The default hooks allow entry and do
 * nothing. Transitions are validated through Machine, so the state and its targets must be added
 * to the same FSMManager before transitions are attached.
 */
using System.Collections.Generic;
/// <summary>
/// 状态机状态
/// </summary>
/// <typeparam name="T"></typeparam>
public class FSMState<T>
{
    //============================================================================
    public FSMManager<T> Machine;
    protected long _ID;
    /// <summary>
    /// Only the ID constructor creates this list; states built with the protected parameterless
    /// constructor cannot add transitions and report none.
    /// </summary>
    private List<long> _Transitions;
    //============================================================================
    protected FSMState() { }

    public FSMState(long id)
    {
        _ID = id;
        _Transitions = new List<long>();
    }

    /// <summary>
    /// Returning false vetoes SetCurrentState into this state.
    /// </summary>
    public virtual bool Check(T owner) { return true ; }

    public virtual void Enter(T owner) { }

    public virtual void Run(T owner) { }

    public virtual void Exit(T owner) { }

    public long ID { get { return _ID; } }


    public void AddTransition(long stateId)
    {
        // Machine is null until FSMManager.AddState runs.
        if (_Transitions ==null || Machine == null)
            return;

        if (_Transitions.Contains(stateId))
        {
             Debuger.LogWarning("has exist the stateId:" + stateId);
             return;
        }

        FSMState<T> targetState = Machine.TryGetState(stateId);
        // The target must already be registered in this state's own machine.
        if (targetState == null || targetState.Machine != Machine)
        {
            Debuger.LogWarning("toState not exist or the machine is not same!");
            return;
        }
        _Transitions.Add(stateId);
    }

    public void RemoveTransition(long stateId)
    {
        if (_Transitions == null)
            return;

        if (!_Transitions.Contains(stateId))
        {
            Debuger.LogWarning("not exist the eventID:" + stateId);
            return;
        }
        _Transitions.Remove(stateId);
    }

    /// <summary>
    /// Returns null when the ID is not an allowed target; otherwise the state is looked up through
    /// Machine at call time.
    /// </summary>
    public FSMState<T> GetTransition(long stateId)
    {
        if (_Transitions == null || !_Transitions.Contains(stateId))
        {
            return null;
        }

        return Machine.TryGetState(stateId);
    }
}
