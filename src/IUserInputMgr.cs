/*
 * Holds the active input and the auto-fire flag, and shows a joystick side.
 */
using UnityEngine;

public interface IUserInputMgr
{
    void resume();
    void pause();
    void init();

    IUserInput curInput { get; set; }

    bool autoFire { get; set; }

    void showJoyStick(JoyStickType type);
}
