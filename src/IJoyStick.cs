/*
 * Joystick input with a left or right side and a point hit test.
 */
using UnityEngine;

public enum JoyStickType
{
    None = 0,
    Left,
    Right
}

public interface IJoyStick : IUserInput
{
    bool isEnable { get; set; }

    bool inSelf(Vector3 point);
}
