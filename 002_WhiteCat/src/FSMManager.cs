/*
 * A generic finite-state machine that keys states by long IDs and passes an owner of type T to
 * every state hook. AddState registers a state and binds it to this machine. Allowed transitions
 * are target IDs stored on the source state, and PerformTransition moves only along one of them.
 * SetCurrentState first asks the target's Check. It then records the previous ID, calls Exit on
 * the old state and Enter on the new one. Run forwards to the current state's Run, and -1 stands
 * for no state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// T的值必须大于0
/// </summary>
/// <typeparam name="T"></typeparam>
public class FSMManager<T>
{ 
    //============================================================================
    private T _owner;
    /// <summary>
    /// Stays null until the first SetCurrentState whose Check passes.
    /// </summary>
    private FSMState<T> _CurrentState;

    private Dictionary<long, FSMState<T>> _States;


    //============================================================================
    public FSMManager(T owner)
    {
        _owner = owner;
        _CurrentState = null;
        _States = new Dictionary<long, FSMState<T>>();
    }

    public void Run()
    {
        if (_CurrentState != null)
            _CurrentState.Run(_owner);
    }

    public void AddState(FSMState<T> state)
    {
        // A duplicate ID is ignored, so the first state registered under an ID wins.
        if (state == null || _States == null || _States.ContainsKey(state.ID))
            return;
        // Binding Machine here is what lets FSMState.AddTransition validate targets against this
        // machine.
        state.Machine = this;
        _States.Add(state.ID, state);
    }

    public void AddTransition(long fromStateID, long toStateID)
    {
        if (_States == null)
            return;
        FSMState<T> fromState = TryGetState(fromStateID);
        FSMState<T> toState = TryGetState(toStateID);

        if (fromState == null || toState == null)
            return;

        fromState.AddTransition(toStateID);
    }

    /// <summary>
    /// eventID is the target state ID to drop from the source state's allowed list.
    /// </summary>
    public void RemoveTransition(long eventID, long fromStateID)
    {
        if (_States == null)
            return;
        FSMState<T> fromState = TryGetState(fromStateID);

        if (fromState == null)
            return;

        fromState.RemoveTransition(eventID);
    }

    public FSMState<T> TryGetState(long StateId)
    {
        if (_States == null)
            return null;
        return _States.ContainsKey(StateId) ? _States[StateId] : null;
    }

    public long CurrentState
    {
        get { return _CurrentState == null ? -1 : _CurrentState.ID; }
    }

    
    public void SetCurrentState(long stateId)
    {
		if (_States == null || !_States.ContainsKey(stateId))
            return;

        // A vetoed entry changes nothing, including lastStateId.
        if (!_States[stateId].Check(_owner))
            return;

        // Taken before the switch, so the first switch records -1.
        lastStateId = CurrentState;
        if (_CurrentState != null)
            _CurrentState.Exit(_owner);
        _CurrentState = _States[stateId];
        if (_CurrentState != null)
        {
            _CurrentState.Enter(_owner);
        }
		Debuger.Log("State Change To " + (PlayerState)stateId);
    }

    public void SetCurrentState(FSMState<T> state)
    {
        if (state == null)
            return;
        
        SetCurrentState(state.ID);
    }

    /// <summary>
    /// Switching rewrites lastStateId, so repeated calls flip between the two latest states: after
    /// A then B, one call returns to A and the next goes back to B. With -1 stored, nothing
    /// happens.
    /// </summary>
    public void RevertLastState()
    {
        
        SetCurrentState(lastStateId);
    }

    private long lastStateId = -1;

    public long GetLastState()
    {
        return lastStateId;
    }

    public void PerformTransition(long stateId)
    {
        // GetTransition returns null for a target not allowed from the current state, and the
        // state overload then ignores it.
        if (_CurrentState != null)
            SetCurrentState(_CurrentState.GetTransition(stateId));
    }
}
