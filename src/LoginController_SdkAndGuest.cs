/*
 * Runs the scene that uses the SDK-and-guest login panel. On Awake it finds that panel under
 * "MainPanel", sets the hall as the next scene and subscribes to four login events. Connect,
 * success and failure events only change the panel's status text, using language-table entries.
 * Only the finished event moves on to the next scene.
 */
using QWLib;
using UnityEngine;

public class LoginController_SdkAndGuest : ControllerBase<AutoLoginController>
{
    private LoginPanel_SdkAndGuest _mainPanel;

    protected override void onAwake()
    {
        base.onAwake();
      _mainPanel = UITools.findChild<LoginPanel_SdkAndGuest>(transform, "MainPanel");
      _nextScene= SCENE.HALL;
      Register(Event_Login.connectSucc, onConneSucc);
      Register(Event_Login.LoginSucc, onLoginSucc);
      Register(Event_Login.LoginFailed, onLoginFailed);
      Register(Event_Login.LoginFinshed, onLoginFinshed);
    }

    private void onLoginFinshed(int id, object param)
    {
        // A successful login alone does not change the scene; the change waits for the separate
        // finished event.
        MainController.Instance.goNextScene();
    }

    /// <summary>
    /// The status text is not cleared here because the panel already empties it in its own Awake.
    /// </summary>
    protected override void onStart()
    {
      base.onStart();
    }

    private void onConneSucc(int id, object param)
    {
      _mainPanel.SetText(LanguageManager.getValueEx(1010));
    }

    private void onLoginSucc(int id, object param)
    {
      _mainPanel.SetText(LanguageManager.getValueEx(1048));
    }

    private void onLoginFailed(int id, object param)
    {
      _mainPanel.SetText(LanguageManager.getValueEx(1049));
    }
}
