/*
 * Controller for the manual login screen: it clears the panel text on start, shows a localized
 * status for each login event and moves to the next scene once login finishes. It starts no login
 * itself and never retries after a connection succeeds.
 */
using System;
using QWLib;
using UnityEngine;

public class LoginController : ControllerBase<LoginController>
{
    private LoginPanel _mainPanel;

    protected override void onAwake()
    {
        base.onAwake();
        _mainPanel = UITools.findChild<LoginPanel>(transform, "MainPanel");
        _nextScene = SCENE.HALL;

        Register(Event_Login.connectSucc, onConneSucc);
        Register(Event_Login.LoginSucc, onLoginSucc);
        Register(Event_Login.LoginFailed, onLoginFailed);
        Register(Event_Login.LoginFinshed, onLoginFinshed);
    }

    private void onLoginFinshed(int id, object param)
    {
        MainController.Instance.goNextScene();
    }

    protected override void onStart()
    {
        base.onStart();
        _mainPanel.setText(String.Empty);
    }

    #region 事件

    /// <summary>
    /// Only shows the status text; unlike the auto-login screen, no retry coroutine is started
    /// here.
    /// </summary>
    private void onConneSucc(int id, object param)
    {
        _mainPanel.setText(LanguageManager.getValueEx(1010));
    }

    //在线登录成功
    private void onLoginSucc(int id, object param)
    {
        _mainPanel.setText(LanguageManager.getValueEx(1048));
    }

    //登录失败
    private void onLoginFailed(int id, object param)
    {
        _mainPanel.setText(LanguageManager.getValueEx(1049));
    }

    #endregion
}
