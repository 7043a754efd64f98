/*
 * Shows a login status text and an SDK login button that starts hidden. Clicking the button asks
 * the SDK manager to log in. A received SDK-login-success event hides the button again. Other code
 * shows the button and sets the text through the two public methods.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;


public class AutoLoginPanel : QWMonoBehaviour
{
  private Text _textInfo;
  private QWButton _btnLogin;
  private void Awake()
  {
    _btnLogin = UITools.findChild<QWButton>(_transform, "LoginInfo/btnLogin");
    _textInfo = UITools.findChild<Text>(transform, "LoginInfo/LoginText");
    setBtnLoginActive(false);
    _textInfo.text =string.Empty;
    Register(Event_Update.recvSDKLoginSucc, onRecvSDKLoginSucc);
    _btnLogin.onClickFunc = onBtnLoginClick;
  }

  public void setText(string msg)
  {
    _textInfo.text = msg;
  }

  public void setBtnLoginActive(bool isActvie)
  {
    _btnLogin.gameObject.SetActive(isActvie);
  }

  private void onBtnLoginClick()
  {
    SdkManager.Instance.Login(string.Empty);
  }

  private void onRecvSDKLoginSucc(int id, object param)
  {
    setBtnLoginActive(false);
  }
}
