/*
 * A single input method with a state machine state, an input type and an auto-fire switch. It
 * supports pause, resume and init, plus up, down and press events at points.
 */
using UnityEngine;

public interface IUserInput
{
    InputStateMachine.State state { get; set; }

    void setAutoFire(bool flag);

    void pause();

    void resume();

    void Init();

    void up();

    void down(Vector3 point);

    void press(Vector3 point);

    UserInputType type { get; set; }
}
