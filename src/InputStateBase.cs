/*
 * Shared base for the input states: it keeps the owning machine and a pause flag, and sends every
 * shot request through the shoot manager. When a shot fails for lack of balance, it first tries to
 * switch to a previous gun and turns auto fire off either way. If no switch happened, the shot
 * type decides whether balance info is requested.
 */
using UnityEngine;
using QWLib;

public class InputStateBase : CState
{
    public enum ShootType
    {
        Idle = 0,
        Press = 1,
        Auto = 2,
    }

    protected InputStateMachine _theMachine;
    protected float _stateTime;
    protected bool _isPause;

    /// <summary>
    /// One-shot flags. Each allows a single balance-info request and is cleared here once that
    /// request is sent.
    /// </summary>
    protected bool _isAutoReqDole;
    protected bool _isPressReqDole;

    public InputStateBase(InputStateMachine theMachine)
    {
        _theMachine = theMachine;
    }
    protected void onPause(object para)
    {
        _isPause = true;
    }
    protected void onResume(object para)
    {
        _isPause = false;
    }
    public override void OnEnter()
    {
        _stateTime = Time.fixedTime;

        base.OnEnter();
        _isPause = false;
    }
    protected void onStop( object para )
    {
        _theMachine.changeState( InputStateMachine.State.Disable );
    }
    protected void onInit(object para)
    {
        _theMachine.changeState( InputStateMachine.State.Idle );
    }
    protected bool reqShoot( ShootType shootType )
    {
        // Only OK returns true. Every other result returns false, and only NotEnoughBalance
        // triggers extra handling.
        GameShootManager.RESULT ret = GameShootManager.Instance.reqShoot();

        if( ret == GameShootManager.RESULT.OK )
        {
            return true;
        }
        else
        if( ret == GameShootManager.RESULT.NotEnoughBalance )
        {
            onNotEnoughBalance( shootType );
            return false;
        }

        return false;
    }
    protected void onNotEnoughBalance( ShootType shootType )
    {
        bool ret = ChangeGunMgr.changePreGun();
        if( ret )
        {
            ControllerBase<GameController>.Instance.inputMgr.curInput.setAutoFire(false);
            return;
        }

        ControllerBase<GameController>.Instance.inputMgr.curInput.setAutoFire(false);

        // An Idle shot requests balance info on every failure. Press and Auto request it only
        // while their flag is armed.
        switch( shootType )
        {
            case ShootType.Idle:
                DoleManager.Instance.RequestDoleInfo();
                break;
            case ShootType.Press:
            {
                if( _isPressReqDole )
                {
                    DoleManager.Instance.RequestDoleInfo();
                    _isPressReqDole = false;
                }
            }
            break;
            case ShootType.Auto:
            {
                if( _isAutoReqDole )
                {
                    DoleManager.Instance.RequestDoleInfo();
                    _isAutoReqDole = false;
                }
            }
            break;
        }
    }
}
