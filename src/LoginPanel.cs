/*
 * Login screen for mobile-number accounts, with guest, password-reset and customer-service
 * buttons. Start fills the inputs from the last attempted login, but only when that attempt was a
 * mobile account. Account login first checks the phone number and then the password; the first
 * failing check shows a confirm-only popup and stops. Account and guest login both show a "logging
 * in" text and hand a new LoginAccount to LoginManager. The result comes back to the user through
 * setText.
 */
using System.Text.RegularExpressions;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;

public class LoginPanel : QWMonoBehaviour
{

  //ui
  private InputField _account;
  private InputField _passwd;
  private QWButton _btnMobileLogin;
  private QWButton _btnGuestLogin;
  private QWButton _btnGetPasswd;
  private QWButton _btnService;

  private Text _textInfo;

  private void Awake()
  {
    _account = UITools.findChild<InputField>(_transform, "LoginPanel/InputAccount");
    _passwd = UITools.findChild<InputField>(_transform, "LoginPanel/InputPasswd");
    _btnMobileLogin = UITools.findChild<QWButton>(_transform, "LoginPanel/btnLogin");
    _btnMobileLogin.onClickFunc = onAccountLogin;
    _btnGuestLogin = UITools.findChild<QWButton>(_transform, "LoginPanel/btnGuest");
    _btnGuestLogin.onClickFunc = onGuestLogin;
    _btnGetPasswd = UITools.findChild<QWButton>(_transform, "LoginPanel/btnGetpasswd");
    _btnService = UITools.findChild<QWButton>(_transform, "BtnService");
    _btnService.onClickFunc = OnBtnServicesClick;
    // The customer-service button is shown only while the SERVICE_BUTTON switch is on; it stays
    // wired either way.
    _btnService.gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.SERVICE_BUTTON));
    _btnGetPasswd.onClickFunc = onGetPasswd;

    _textInfo = UITools.findChild<Text>(transform, "LoginInfo/LoginText");
    _textInfo.text = string.Empty;
  }

  private void Start()
  {

    // Guest or other account types are not prefilled, so the inputs keep whatever the scene set
    // up.
    ILoginAccount account;
    account = LoginManager.Instance.lastTryLoginAccount;
    if (account.IsNullOrDestroyed())
      return;
    if(account.accountType != ACCOUNT_TYPE.MOBILE)
      return;
    _account.text = account.account;
    _passwd.text = account.passwd;
  }

  private void onAccountLogin()
  {
    LoginAccount account;
    // Validation runs before the status text changes, so a rejected input leaves the previous
    // message in place.
    if(!valicateParm())
      return;
    setText(LanguageManager.getValueEx(1008));
    account = new LoginAccount();
    account.account = _account.text;
    account.passwd = _passwd.text;
    // chgUser is true when a login has already succeeded in this session, so the new login counts
    // as a user change.
    account.chgUser = !LoginManager.Instance.curSuccLoginAccount.IsNullOrDestroyed();
    account.accountType = ACCOUNT_TYPE.MOBILE;
    LoginManager.Instance.login(account);
  }

  private bool valicateParm()
  {
    if(!ValicatePhone())
    {
      return false;
    }
    // Any password of two or more characters passes; for example, "ab" is accepted and "a" is
    // rejected.
    if(_passwd.text.Length < 2)
    {
      notifyMessage(LanguageManager.getValueEx(10010020));
      return false;
    }
    return true;
  }

  private bool ValicatePhone()
  {
    string phoneNum;
    Regex re;
    // Trimming means an input of only spaces counts as empty and gets the empty-number message.
    phoneNum = _account.text.Trim();
    if(string.IsNullOrEmpty(phoneNum))
    {
      notifyMessage(LanguageManager.getValueEx(10010001));
      return false;
    }
    // The pattern matches any run of common CJK ideographs, so the number is rejected if it
    // contains any such character, even when IsPhoneNum accepts it.
    re = new Regex("[\u4e00-\u9fa5]+");
    if(!GlobalTool.IsPhoneNum(phoneNum) || re.IsMatch(phoneNum))
    {
      notifyMessage(LanguageManager.getValueEx(10010002));
      return false;
    }
    return true;
  }

  private void notifyMessage(string msg)
  {
    // The popup has only a confirm button, and nothing runs when it is pressed.
    MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
    MessageNotify.Instance.showNotify(msg, string.Empty);
  }

  private void onGuestLogin()
  {  
    LoginAccount account;
    setText(LanguageManager.getValueEx(1008));
    account = new LoginAccount();
    account.initGuest();
    LoginManager.Instance.login(account);
  }

  private void onGetPasswd()
  {
    WindowManager.AddWindow<PwdResetWindow>(CreateWinMode.CloseCurWin, true, true, null);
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
