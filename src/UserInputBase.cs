/*
 * Wraps an InputStateMachine in a component: each input method becomes a UserInputEvent for the
 * current state, and Update runs that state's per-frame work. The machine is built in Awake and
 * starts Disabled, so calls need Awake to have run first.
 */
using UnityEngine;

public class UserInputBase : QWMonoBehaviour, IUserInput
{
	protected InputStateMachine _state;

	private ISeatInfo m_UserSeat;

	private UserInputType m_InputType;

	public ISeatInfo userSeat
	{
		get
		{
			return m_UserSeat;
		}
		set
		{
			m_UserSeat = value;
		}
	}

	public UserInputType type
	{
		get
		{
			return m_InputType;
		}
		set
		{
			m_InputType = value;
		}
	}

	public InputStateMachine.State state
	{
		get
		{
			return _state.curState;
		}
		set
		{
			// Setting the state switches it directly, without sending an event.
			_state.changeState(value);
		}
	}

	private void Awake()
	{
		_state = new InputStateMachine(this);
		_state.changeState(InputStateMachine.State.Disable);
		onAwake();
	}

	protected override void onAwake()
	{
		base.onAwake();
	}

	public void OnEvent(UserInputEvent eventId, object param)
	{
		_state.OnEvent(eventId, param);
	}

	private void Start()
	{
	}

	private void Update()
	{
		_state.Update();
	}

	public virtual void pause()
	{
		_state.OnEvent(UserInputEvent.Pause, null);
	}

	public virtual void resume()
	{
		_state.OnEvent(UserInputEvent.Resume, null);
	}

	public virtual void Init()
	{
		_state.OnEvent(UserInputEvent.Init, null);
	}

	public virtual void up()
	{
		_state.OnEvent(UserInputEvent.Up, null);
	}

	public virtual void down(Vector3 point)
	{
		_state.OnEvent(UserInputEvent.Down, point);
	}

	public virtual void press(Vector3 point)
	{
		_state.OnEvent(UserInputEvent.Press, point);
	}

	protected void clear()
	{
		// Both clear and release send Disable, which the press state handles with onStop.
		_state.OnEvent(UserInputEvent.Disable, null);
	}

	public void release()
	{
		clear();
	}

	public void setAutoFire(bool flag)
	{
		// The state changes before the event is sent, so InitAuto reaches the AutoFire state and
		// StopAuto reaches Idle.
		QWLib.EventSystem.SendEvent(Event_GAME.autoFire, flag);
		if (flag)
		{
			state = InputStateMachine.State.AutoFire;
			_state.OnEvent(UserInputEvent.InitAuto, null);
		}
		else
		{
			state = InputStateMachine.State.Idle;
			_state.OnEvent(UserInputEvent.StopAuto, null);
		}
	}
}
