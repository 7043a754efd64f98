/*
 * While this state is active, each update requests a press shot unless _isPause is set. An Up
 * event returns the machine to Idle.
 */
using UnityEngine;

public class InputStatePress : InputStateBase
{
	public InputStatePress(InputStateMachine theMachine) : base(theMachine)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();
		_isPause = false;
		addFunc(UserInputEvent.Disable, onStop);
		addFunc(UserInputEvent.Resume, onResume);
		addFunc(UserInputEvent.Pause, onPause);
		addFunc(UserInputEvent.Up, onUp);
	}

	public override void OnUpdate()
	{
		if (_isPause)
		{
			return;
		}
		// This fires on every frame the state holds, not once per press.
		reqShoot(InputStateBase.ShootType.Press);
	}

	private void onUp(object para)
	{
		_theMachine.changeState(InputStateMachine.State.Idle);
	}
}
