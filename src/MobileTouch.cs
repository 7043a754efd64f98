/*
 * Each frame, the touches are sorted by phase into began, held and other lists, then turned into
 * one callback: a joystick or plain down, a joystick or plain press, or an up. A touch over UI is
 * swallowed with no callback. When no began or held touch keeps a press alive, the flags are reset
 * and onUp fires, so it fires on every frame with no touches.
 */
using UnityEngine;
using System.Collections.Generic;

public class MobileTouch : TouchBase
{
	private class cilckParam
	{
		public List<Vector3> points = new List<Vector3>();

		public void Clear()
		{
			points.Clear();
		}

		public int count
		{
			get
			{
				return points.Count;
			}
		}

		public void addPoint(Vector3 point)
		{
			points.Add(point);
		}
	}

	private cilckParam _downPt = new cilckParam();

	private cilckParam _pressPt = new cilckParam();

	private cilckParam _upPt = new cilckParam();

	public override void Update()
	{
		int num = Input.touchCount;
		// Clearing first means only this frame's touches are seen.
		_downPt.Clear();
		_pressPt.Clear();
		_upPt.Clear();
		for (int index = 0; index < num; index++)
		{
			Touch touch = Input.GetTouch(index);
			if (touch.phase == TouchPhase.Began)
			{
				_downPt.addPoint(touch.position);
			}
			else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				_pressPt.addPoint(touch.position);
			}
			else
			{
				_upPt.addPoint(touch.position);
			}
		}
		if (_downPt.count > 0 && !_isPress)
		{
			for (int index1 = 0; index1 < _downPt.count; index1++)
			{
				Vector3 point = _downPt.points[index1];
				// The flag is set before the checks, so a touch that lands on UI still counts as
				// pressed, and its next held frame takes the press branch.
				_isPress = true;
				if (isOnJoyStick(point))
				{
					_isJoystick = true;
					onJoyStickDown(point);
					return;
				}
				if (isOnUI(point))
				{
					return;
				}
			}
			// This is always true once the loop has run, so onDown gets the first new touch.
			if (_isPress)
			{
				onDown(_downPt.points[0]);
				return;
			}
		}
		if (_pressPt.count > 0)
		{
			if (_isPress)
			{
				for (int index2 = 0; index2 < _pressPt.count; index2++)
				{
					Vector3 point2 = _pressPt.points[index2];
					if (_isJoystick || isOnJoyStick(point2))
					{
						onJoyStickPress(point2);
						return;
					}
					if (isOnUI(point2))
					{
						return;
					}
				}
				_isJoystick = false;
				onPress(_pressPt.points[0]);
				return;
			}
			// A held touch with no press under way starts a joystick down here, but a plain touch
			// gets no onDown and only becomes a press on the next frame.
			for (int index3 = 0; index3 < _pressPt.count; index3++)
			{
				Vector3 point3 = _pressPt.points[index3];
				_isPress = true;
				if (isOnJoyStick(point3))
				{
					_isJoystick = true;
					onJoyStickDown(point3);
					return;
				}
				if (isOnUI(point3))
				{
					return;
				}
			}
			if (_isPress)
			{
				return;
			}
		}
		// onUp gets an ended touch's position, or zero when there is none.
		_isPress = false;
		_isJoystick = false;
		if (_upPt.points.Count > 0)
		{
			onUp(_upPt.points[0]);
		}
		else
		{
			onUp(Vector3.zero);
		}
	}
}
