/*
 * Finite state machine driven by keyed transitions: callers chain AddStartState and AddTransition
 * to build a table, then ApplyTransition moves the current state along that table. The table maps
 * each transition key to a from-state-to-target map, so one key can lead to different targets
 * depending on the current state.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.FSM;

public class BaseFSM<T, T2> where T : notnull where T2 : notnull {
    private T? _currentState;
    private readonly List<T> _states = [];

    private readonly Dictionary<T2, Dictionary<T, T>> _stateTransitions = [];

    public BaseFSM() {

    }

    public T CurrentState {
        // Before AddStartState is called, this returns default(T), for example 0 for an int state.
        get => _currentState!;
    }

    private void SetState(T stateTo) {
        _currentState = stateTo;
    }

    public BaseFSM<T, T2> AddStartState(T stateFrom) {
        if (!_states.Contains(stateFrom)) {
            _states.Add(stateFrom);
        }
        SetState(stateFrom);
        return this;
    }

    public BaseFSM<T, T2> AddTransition(T2 transition, T stateFrom, T stateTo) {
        if (!_states.Contains(stateFrom)) {
            _states.Add(stateFrom);
        }

        if (!_states.Contains(stateTo)) {
            _states.Add(stateTo);
        }

        if (!_stateTransitions.ContainsKey(transition)) {
            _stateTransitions.Add(transition, []);
        }

        // Only the first target registered for a transition and from-state pair is kept; later
        // calls for the same pair are ignored.
        if (!_stateTransitions[transition].ContainsKey(stateFrom)) {
            _stateTransitions[transition].Add(stateFrom, stateTo);
        }

        return this;
    }

    /// <summary>
    /// Returns false and leaves the state unchanged when the key is unknown or has no entry for the
    /// current state.
    /// </summary>
    public bool ApplyTransition(T2 transition) {
        if (_stateTransitions.TryGetValue(transition, out var value)) {
            if (value.TryGetValue(CurrentState, out var newState)) {
                SetState(newState);
                return true;
            }
        }

        return false;
    }
}
