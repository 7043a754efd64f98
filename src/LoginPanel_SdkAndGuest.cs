/*
 * Panel with SDK login, guest login and customer-service buttons. SDK login goes straight to the
 * SDK manager without changing the status text. Guest login shows a "logging in" text and sends a
 * new guest LoginAccount to LoginManager. LoginController_SdkAndGuest updates the status text
 * through SetText.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;

public class LoginPanel_SdkAndGuest : QWMonoBehaviour
{
    //ui
    private QWButton _btnSdkLogin;
    private QWButton _btnGuestLogin;
    private QWButton _btnService;

    private Text _textInfo;

    private void Awake()
    {
      _btnSdkLogin = UITools.findChild<QWButton>(_transform, "LoginPanel/btnLogin");
      _btnSdkLogin.onClickFunc = OnSdkLogin;
      _btnGuestLogin = UITools.findChild<QWButton>(_transform, "LoginPanel/btnGuest");
      _btnService = UITools.findChild<QWButton>(_transform, "BtnService");
      _btnService.onClickFunc = OnBtnServicesClick;

      _textInfo = UITools.findChild<Text>(transform, "LoginInfo/LoginText");
      _textInfo.text = string.Empty;

      // The guest button is shown only when the client's loginType is exactly 3; for any other
      // value it is hidden but still wired.
      _btnGuestLogin.gameObject.SetActive(Singleton<ClientInfo>.Instance.loginType==3);
      _btnGuestLogin.onClickFunc = OnGuestLogin;

    }

    private void OnSdkLogin()
    {
      SdkManager.Instance.Login(string.Empty);
    }

    private void OnGuestLogin()
    {
      LoginAccount account;
      SetText(LanguageManager.getValueEx(1008));
      account = new LoginAccount();
      account.initGuest();
      LoginManager.Instance.login(account);
    }
    
    public void SetText(string msg)
    {
      _textInfo.text = msg;
    }

    private void OnBtnServicesClick()
    {
      ServiceManager.Instance.OpenService();
    }
}
