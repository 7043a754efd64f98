/*
 * Holds the shared press flags and the hook delegates that subclasses check and call from Update.
 */
using UnityEngine;

public class TouchBase
{
	protected bool _isPress;

	public touchFunc isOnUI;

	public touchFunc isOnJoyStick;

	protected bool _isJoystick;

	public touchFunc onDown;

	public touchFunc onPress;

	public touchFunc onJoyStickDown;

	public touchFunc onJoyStickPress;

	public touchFunc onUp;

	public virtual void Update()
	{
	}
}
