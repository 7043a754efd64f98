/*
 * Runs the automatic login screen. On start it picks a login path from the client login type or
 * the saved account. Login events then update the panel text or move on to the next scene. After
 * each connect-success event it waits, drops the game server connection and logs in again. It does
 * this automatically at most twice, then asks the user through a confirm dialog that resets the
 * count.
 */
using System.Collections;
using QWLib;
using UnityEngine;
using ValbeRo;

public class AutoLoginController : ControllerBase<AutoLoginController>
{
    /// <summary>
    /// Automatic retries done by reLogin; it reaches 2 at most before the dialog takes over, and
    /// only the dialog's confirm button sets it back to 0.
    /// </summary>
    private int _rCount = 0;
    private AutoLoginPanel _mainPanel;

    protected override void onAwake()
    {
        base.onAwake();
        _mainPanel = UITools.findChild<AutoLoginPanel>(_transform, "MainPanel");
        // The hall is set as the target scene before any login handler is registered.
        _nextScene = SCENE.HALL;

        Register(Event_Login.connectSucc, onConneSucc);
        Register(Event_Login.LoginSucc, onLoginSucc);
        Register(Event_Login.LoginFailed, onLoginFailed);
        Register(Event_Login.LoginFinshed, onLoginFinshed);
    }

    protected override void onStart()
    {
        base.onStart();
        AutoLogin();
    }

    /// <summary>
    /// Login type 1 goes straight to SDK login with an empty channel. Otherwise the saved account
    /// is read, with a guest account when reading fails, and its type chooses SDK, WeChat by union
    /// id, or the login manager.
    /// </summary>
    private void AutoLogin()
    {
        if (Singleton<ClientInfo>.Instance.loginType == 1)
        {
            ThirdSDKLogin("");
        }
        else
        {
            var Account = new LoginAccount();
            if (!Account.read())
                Account.initGuest();

            if (Account.accountType == ACCOUNT_TYPE.SDK)
            {
                ThirdSDKLogin(Account.loginChannel);
            }
            else if (Account.accountType == ACCOUNT_TYPE.WECHAT)
            {
                MonoManagerBase<WeChatManager, IWeChatManager>.Instance.WeChatLoginByUnionId(Account.account);
            }
            else
            {
                _mainPanel.setText(LanguageManager.getValueEx(1008));
                QWLib.ManagerBase<LoginManager, ILoginManager>.Instance.login(Account);
            }
        }
    }

    /// <summary>
    /// When the SDK instance is null or destroyed, only a status text is shown and no login starts;
    /// otherwise login starts, the login button is enabled and the text is cleared.
    /// </summary>
    private void ThirdSDKLogin(string loginChannel)
    {
        if (Extension.IsNullOrDestroyed(MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk))
        {
            _mainPanel.setText(LanguageManager.getValueEx(1050));
        }
        else
        {
            SdkManager.Instance.Login(loginChannel);
            _mainPanel.setBtnLoginActive(true);
            _mainPanel.setText(string.Empty);
        }
    }

    #region 事件

    //连接成功后进行重连
    private void onConneSucc(int id, object param)
    {
        _mainPanel.setText(LanguageManager.getValueEx(1010));
        StartCoroutine(reLogin());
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

    private void onLoginFinshed(int id, object param)
    {
        MainController.Instance.goNextScene();
    }

    #endregion

    #region 重新连接

    /// <summary>
    /// Waits 11 seconds in total before retrying: 10, a liveness check, then 1 more.
    /// </summary>
    private IEnumerator reLogin()
    {
        //等待10s
        yield return new WaitForSeconds(10f);

        // A destroyed Unity object tests false, so the coroutine ends here if the controller went
        // away during the wait, before it touches _mainPanel.
        if (!this) yield break;

        yield return new WaitForSeconds(1f);

        //重连登录
        _mainPanel.setText(LanguageManager.getValueEx(1008));
        ConnectManager.Instance.Disconnect(ServerType.GAME_SERVER);

        // With _rCount starting at 0, the first two rounds retry at once (count 1, then 2); the
        // third round, with count 2, shows the dialog instead.
        if (_rCount < 2)
        {
            _rCount++;
            AutoLogin();
        }
        else
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, 1024, () =>
            {
                _rCount = 0;
                AutoLogin();
            });
            MessageNotify.Instance.showNotify(1013, 0, true, true);
        }
    }

    #endregion
}
