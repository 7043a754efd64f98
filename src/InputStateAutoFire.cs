/*
 * Input state that requests an automatic shot on every update while neither the general pause nor
 * its own auto pause is set; its event handlers are registered on entry.
 */
using UnityEngine;
using QWLib;

public class InputStateAutoFire : InputStateBase
{
    bool _isAutoPause;
    public InputStateAutoFire(InputStateMachine theMachine) : base( theMachine )
    {
    }
    public override void OnEnter()
    {
        addFunc(UserInputEvent.Pause, onPause);
        addFunc(UserInputEvent.Resume, onResume);

        addFunc(UserInputEvent.InitAuto, onAutoResume);
        addFunc(UserInputEvent.StopAuto, onAutoPause);

        addFunc(UserInputEvent.Disable, onStop);

        base.OnEnter();

        _isAutoPause = false;
    }
    void onAutoResume(object para)
    {
        _isAutoPause = false;
        // Re-arms one balance-info request for the next auto shot that fails for lack of balance.
        _isAutoReqDole = true;
    }
    void onAutoPause( object para )
    {
        _isAutoPause = true;
    }
    public override void OnUpdate()
    {
        if( _isPause )
            return;
        if( _isAutoPause )
            return;

        reqShoot( InputStateBase.ShootType.Auto );
    }
}
