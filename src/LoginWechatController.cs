/*
 * Controller for the WeChat login scene. It finds LoginWechatPanel under "MainPanel", sets the
 * hall as the next scene, and turns connect, success and failure events into status text from the
 * language table. When login finishes it moves on to the next scene.
 */
using QWLib;
using UnityEngine;

public class LoginWechatController : ControllerBase<LoginWechatController>
{
    private LoginWechatPanel _mainPanel;

    protected override void onAwake()
    {
      base.onAwake();
      _mainPanel = UITools.findChild<LoginWechatPanel>(transform, "MainPanel");
      _nextScene= SCENE.HALL;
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
      // onStart runs after the panel's own Awake, so this clears the text a second time before any
      // login event.
      _mainPanel.setText(string.Empty);
    }

    private void onConneSucc(int id, object param)
    {
      _mainPanel.setText(LanguageManager.getValueEx(1010));
    }

    private void onLoginSucc(int id, object param)
    {
      _mainPanel.setText(LanguageManager.getValueEx(1048));
    }

    private void onLoginFailed(int id, object param)
    {
      _mainPanel.setText(LanguageManager.getValueEx(1049));
    }

}
