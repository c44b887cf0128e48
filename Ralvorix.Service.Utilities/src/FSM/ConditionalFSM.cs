/*
 * State machine whose transitions are guarded by callbacks instead of keys. Each state maps to a
 * list of (condition, target) pairs kept in insertion order. TryApplyTransitions evaluates the
 * current state's conditions and moves to the target of the first condition that returns true.
 * Each call makes at most one move, so callers repeat it to advance further.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.FSM;

public class ConditionalFSM<T> where T : notnull {
    private T? _currentState;
    private readonly List<T> _states = [];
    private readonly Dictionary<T, List<(Func<bool> Condition, T StateTo)>> _stateTransitions = [];

    public ConditionalFSM() {

    }

    public T CurrentState {
        get => _currentState!;
    }

    private void SetState(T stateTo) {
        _currentState = stateTo;
    }

    public ConditionalFSM<T> AddStartState(T stateFrom) {
        if (!_states.Contains(stateFrom)) {
            _states.Add(stateFrom);
        }
        SetState(stateFrom);
        return this;
    }

    public ConditionalFSM<T> AddConditionalTransition(T stateFrom, Func<bool> condition, T stateTo) {
        if (!_states.Contains(stateFrom)) {
            _states.Add(stateFrom);
        }

        if (!_states.Contains(stateTo)) {
            _states.Add(stateTo);
        }

        if (!_stateTransitions.ContainsKey(stateFrom)) {
            _stateTransitions.Add(stateFrom, []);
        }

        _stateTransitions[stateFrom].Add((condition, stateTo));

        if (!_states.Contains(stateTo)) {
            _states.Add(stateTo);
        }

        return this;
    }

    public bool TryApplyTransitions() {
        if (_stateTransitions.ContainsKey(CurrentState)) {
            // Conditions run in the order they were added, and evaluation stops at the first true
            // one; when none is true, FirstOrDefault yields a tuple with a null Condition, which
            // the check below treats as no match.
            var foundTransition = _stateTransitions[CurrentState].FirstOrDefault(x => x.Condition());

            if (!foundTransition.Equals(default)) {
                SetState(foundTransition.StateTo);
                return true;
            }
        }

        return false;
    }
}
