/*
 * Disabled input state that listens only for the Init event, which returns the machine to Idle.
 */
using UnityEngine;
using QWLib;

public class InputStateDisable : InputStateBase
{
    public InputStateDisable(InputStateMachine theMachine) : base( theMachine )
    {
    }
    public override void OnEnter()
    {
        base.OnEnter();
        addFunc(UserInputEvent.Init, onInit);
    }
}
