/*
 * Input state machine that creates each state object on its first request and caches it, so later
 * changes reuse the same instance and its fields.
 */
using System.Collections.Generic;
using QWLib;
using ValbeRo;

public class InputStateMachine : StateMachine
{
    public enum State
    {
        None = 0,
        Idle = 1,
        Disable = 2,
        Press = 3,
        AutoFire = 4,
    }
    public State curState { get; set; }

    public InputStateMachine(UserInputBase input) : base(input)
    {
    }

    Dictionary<State, InputStateBase> _stateList = new Dictionary<State, InputStateBase>();
    public InputStateBase changeState(State state)
    {
        if( !_stateList.ContainsKey( state ) )
        {
            switch( state )
            {
            case State.Idle:        _stateList[state] = new InputStateIdle(this);        break;
            case State.Disable:     _stateList[state] = new InputStateDisable(this);     break;
            case State.Press:       _stateList[state] = new InputStatePress(this);       break;
            case State.AutoFire:    _stateList[state] = new InputStateAutoFire(this);    break;
            // None and any unknown value return null without changing curState.
            default:                return null;
            }
        }

        // curState is updated before the cached state is handed to the base machine's transition.
        curState = state;

        InputStateBase theState = _stateList[state];
        onChageState( theState );
        return theState;
    }
}
