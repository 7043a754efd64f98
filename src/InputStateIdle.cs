/*
 * Idle input state: a Down event requests a single shot tagged Idle, a Press event moves the
 * machine to the Press state, and Disable moves it to Disable.
 */
using UnityEngine;
using QWLib;

public class InputStateIdle : InputStateBase
{
    public InputStateIdle(InputStateMachine theMachine) : base( theMachine )
    {
    }
    public override void OnEnter()
    {
        addFunc(UserInputEvent.Down, onDown);
        addFunc(UserInputEvent.Press, onPress);
        
        addFunc(UserInputEvent.Disable, onStop);

        base.OnEnter();
    }
    void onDown(object para)
    {
        reqShoot( ShootType.Idle );
    }
    void onPress( object para )
    {
        _theMachine.changeState( InputStateMachine.State.Press );
    }
}
