/*
 * On down and press, the local player's gun is aimed at the touch point, converted through the UI
 * camera. The event is then passed on to the base state machine.
 */
using UnityEngine;
using QWLib;


public class TouchInput : UserInputBase
{
	public override void down(Vector3 point)
	{
		ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat().theGun.setDirect(getDirect(point), false);
		base.down(point);
	}

	public override void press(Vector3 point)
	{
		ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat().theGun.setDirect(getDirect(point), false);
		base.press(point);
	}

	private Vector2 getDirect(Vector3 point)
	{
		// Going through Vector2 sets z to zero before ScreenToWorldPoint runs.
		Vector2 vector = new Vector2(point.x, point.y);
		Vector2 result = (Vector2)ControllerBase<GameController>.Instance.theUICamera.ScreenToWorldPoint(vector);
		return result;
	}
}
