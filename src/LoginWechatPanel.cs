/*
 * Panel with WeChat login, guest login and customer-service buttons. Both login buttons first show
 * a "logging in" text. WeChat login then hands off to WeChatManager without building an account.
 * Guest login builds a guest LoginAccount and sends it to LoginManager. LoginWechatController
 * reports later progress through setText.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;

public class LoginWechatPanel : QWMonoBehaviour
{
    //ui
    private QWButton _btnLogin;
    private QWButton _btnGuestLogin;
    private QWButton _btnService;

    private Text _textInfo;

    private void Awake()
    {
      _btnLogin = UITools.findChild<QWButton>(_transform, "LoginPanel/btnLogin");
      _btnLogin.onClickFunc = OnBtnLoginClick;
      _btnGuestLogin = UITools.findChild<QWButton>(_transform, "LoginPanel/btnGuest");
      _btnService = UITools.findChild<QWButton>(_transform, "BtnService");
      _btnService.onClickFunc = OnBtnServicesClick;

      _textInfo = UITools.findChild<Text>(transform, "LoginInfo/LoginText");
      _textInfo.text = string.Empty;
      // The guest button is shown only while the WECHAT_LOGIN_GUEST switch is on, and its click
      // handler is attached either way.
      _btnGuestLogin.gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.WECHAT_LOGIN_GUEST));
      _btnGuestLogin.onClickFunc = OnGuestLoginClick;
    }

    private void OnBtnLoginClick()
    {
      setText(LanguageManager.getValueEx(1008));
      WeChatManager.Instance.WeChatLogin();
    }

    private void OnGuestLoginClick()
    {
      LoginAccount account;
      account = new LoginAccount();
      // Here the guest account is built before the status text is set, while the other panels do
      // it the other way round; both steps finish before login is called.
      account.initGuest();
      setText(LanguageManager.getValueEx(1008));
      LoginManager.Instance.login(account);
    }
    
    public void setText(string msg)
    {
      _textInfo.text = msg;
    }

    private void OnBtnServicesClick()
    {
      ServiceManager.Instance.OpenService();
    }
}
