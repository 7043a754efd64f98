/*
 * The same hooks are driven from the left mouse button. A first click chooses a joystick or plain
 * down and ignores clicks on UI, holding reports a press, and releasing sends onUp at the last
 * held position.
 */
using UnityEngine;

public class PCTouch : TouchBase
{
	private Vector3 point;

	public override void Update()
	{
		if (Input.GetMouseButton(0))
		{
			point = Input.mousePosition;
			if (_isPress)
			{
				if (_isJoystick || isOnJoyStick(point))
				{
					_isJoystick = true;
					onJoyStickPress(point);
				}
				else
				{
					onPress(point);
				}
			}
			else if (isOnJoyStick(point))
			{
				_isPress = true;
				_isJoystick = true;
				onJoyStickDown(point);
			}
			else if (!isOnUI(point))
			{
				_isPress = true;
				_isJoystick = false;
				onDown(point);
			}
		}
		else if (_isPress)
		{
			_isPress = false;
			_isJoystick = false;
			onUp(point);
		}
	}
}
