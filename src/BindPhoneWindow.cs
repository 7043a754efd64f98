/*
 * Lets a player bind a phone number to the account, with a new password unless IsNeedPasswd is
 * false. OnInitView finds the fields and buttons, hides the password fields when no password is
 * needed, and subscribes to two events. The code button sends a request only after the phone
 * passes validation, but the countdown starts when the verify-code notification arrives; Update
 * then keeps the button greyed until 180 seconds have passed since the manager's recorded request
 * time. Confirming sends the phone with a "code|password" payload, and the next account-info
 * update of a type other than GetMsisdVerifyCode marks the phone verified and closes the window.
 */
using UnityEngine;
using QWLib;
using UnityEngine.UI;
using System;
using System.Text;
using System.Text.RegularExpressions;

public class BindPhoneWindow : WindowBase
{
    InputField  _phone;
    InputField  _verifyCode;  //验证码
    InputField _newPassword;  //密码
    InputField _confirmPassword;
    QWButton _btnVerifyCode;  //验证码按钮
    QWText _verifyCodeTxt;  //验证码按钮上面的文本
    /// <summary>
    /// Set by OnInitView and VerifyCodeNotify, and cleared only by Update once the remaining time
    /// reaches zero.
    /// </summary>
    bool _bIsCoundDown = false;//是否处于倒计时状态;

    public BindPhoneWindow()
    {
    }

    protected override void OnInitView()
    {
        base.OnInitView();

        _phone = UITools.findChild<InputField>(_window.transform, "Phone");  
        _verifyCode = UITools.findChild<InputField>(_window.transform, "Verification");
        _newPassword = UITools.findChild<InputField>(_window.transform, "Password");
        _confirmPassword = UITools.findChild<InputField>(_window.transform, "PasswordConfirm");

        // Both password fields follow IsNeedPasswd, which is also what lets ValicatePassword and
        // Confirm skip them.
        _newPassword.gameObject.SetActive(IsNeedPasswd());
        _confirmPassword.gameObject.SetActive(IsNeedPasswd());

        _btnVerifyCode = QWButton.initButton(_window.transform, "btnVerification", GetVerifyCode);
        QWButton.initButton(_window.transform, "btnConfirm", bindPhone);
        QWButton.initButton(_window.transform, "btnCancel", Close);

        _verifyCodeTxt = UITools.findChild<QWText>(_btnVerifyCode.transform, "QWText");

        // Seeds the flag from the manager with the same 180-second length Update counts down. A
        // countdown that is still running can then carry on when the window is built again.
        _bIsCoundDown = VerifyCodeManager.Instance.IsCountDown(180);

        Register(Event_Commen.recvUpdateAccountInfo, RecvUpdate);
        Register(Event_UI.recvVerifyCodeNotify, VerifyCodeNotify);
    }
   
    bool IsNeedPasswd() {
        // Every login type except WEIXIN must supply and confirm a new password.
        return ClientInfo.Instance.loginType != (int)LoginType.WEIXIN;
    }

    private void RecvUpdate(int id, object param)
    {
        if (param.IsNullOrDestroyed()) {
            return;
        }
        UserInfoUpdateOperateCodeType type = (UserInfoUpdateOperateCodeType)param;
        // An update of type GetMsisdVerifyCode is ignored. Any other update type counts as a
        // completed bind.
        if (type.IsNullOrDestroyed() || type == UserInfoUpdateOperateCodeType.GetMsisdVerifyCode) {
            return;
        }
        ShareManager.Instance.IsVerifyPhone = true;
        Close();
    }

    void Update() {
        if (!_bIsCoundDown) {
            return;
        }
        // Elapsed time is measured from the manager's request time, not from when this window
        // opened. Example: a request made 50 s ago gives 180 - 50 = 130, so the button shows
        // "130s" and stays grey. At 180.4 s the cast truncates -0.4 to 0, which is not above zero,
        // so the else branch restores the button.
        TimeSpan timeSpan = (DateTime.Now - VerifyCodeManager.Instance.ReqVerifyCodeTime);
        int countdownTime = (int)(180 - timeSpan.TotalSeconds);
        if (countdownTime > 0) {
            _btnVerifyCode.interactable = false;
            _verifyCodeTxt.text = String.Format("{0}s", countdownTime);
            _btnVerifyCode.gameObject.GetComponent<Image>().color = Color.grey;
        } else {
            _bIsCoundDown = false;
            _btnVerifyCode.interactable = true;
            _verifyCodeTxt.text = LanguageManager.getValueEx(10010056);
            _btnVerifyCode.gameObject.GetComponent<Image>().color = Color.white;
        }
    }

    void OnEnable()
    {
        // Resets the button caption on enable, so a stale seconds value is not shown before Update
        // next runs.
        _verifyCodeTxt.text = LanguageManager.getValueEx(10010056);
    }

    void GetVerifyCode()
    {
        if (ValicatePhone()) {
            // The countdown is not started here; VerifyCodeNotify starts it when the server's
            // notification arrives.
            VerifyCodeManager.Instance.GetVerifyCode(ReqVerifyCodeType.BindMsisdn, _phone.text);
        }
    }

    void bindPhone()
    {
        if (!ValicatedParam()) {
            return;
        }

        // Nothing is sent yet. Only the OK button, wired to Confirm, issues the bind request, and
        // Cancel has no callback.
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), Confirm);
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
        MessageNotify.Instance.showNotify(10010057, 0, false, true);
    }

    void Confirm()
    {
        // Payload is the verify code, a bar, then the trimmed password. For example, code 123456
        // with password abcdefgh gives "123456|abcdefgh". Without a password, the fixed string
        // 000000 goes after the bar. The code itself is not trimmed, but the phone is.
        StringBuilder buffer = new StringBuilder();
        buffer.Append(_verifyCode.text);
        buffer.Append("|");
        if (IsNeedPasswd()) {
            buffer.Append(_newPassword.text.Trim());
        } else {
            buffer.Append("000000");
        }
        AccountManger.Instance.UpdateUserInfo(_phone.text.Trim(), UserInfoUpdateOperateCodeType.BindPhone, buffer.ToString());
    }
    

    bool ValicatedParam()
    {
        // Checks run in order phone, code, password and stop at the first failure, so only one
        // message box is shown.
        if (!ValicatePhone()) {
            return false;
        }

        if (!ValicateVerifyCode()) {
            return false;
        }
        if (!ValicatePassword()) {
            return false;
        }
        return true;

    }

    /** 验证手机号码是否符合格式 **/
    bool ValicatePhone()
    {
        string text = _phone.text.Trim();
        if (string.IsNullOrEmpty(text)) {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010053), LanguageManager.getValueEx(2000), false);
            return false;
        }
        // Rejects any text containing characters in the Unicode CJK ideograph range U+4E00 to
        // U+9FA5, as well as text that IsPhoneNum refuses.
        Regex rgx = new Regex("[\\u4e00-\\u9fa5]+");
        if (!text.IsPhoneNum() || rgx.IsMatch(text)) {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100063), LanguageManager.getValueEx(2000), false);
            return false;
        }
        return true;
    }

    /** 验证密码是否符合格式 **/
    bool ValicatePassword()
    {
        string newPasswd = null;
        string confirmPasswd = null;
        if (IsNeedPasswd()) {
            newPasswd = _newPassword.text.Trim();
            if (string.IsNullOrEmpty(newPasswd)) {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010031), LanguageManager.getValueEx(2000), false);
                return false;
            }

            Regex rgx = new Regex("[\\u4e00-\\u9fa5]+");
            if (rgx.IsMatch(newPasswd)) {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100064), LanguageManager.getValueEx(2000), false);
                return false;
            }

            // Trimmed length must be 8 to 16 characters. Too long and too short show the same
            // message.
            if (newPasswd.Length > 16) {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100065), LanguageManager.getValueEx(2000), false);
                return false;
            }

            if (newPasswd.Length < 8) {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100065), LanguageManager.getValueEx(2000), false);
                return false;
            }

            confirmPasswd = _confirmPassword.text.Trim();
            if (string.IsNullOrEmpty(confirmPasswd)) {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010032), LanguageManager.getValueEx(2000), false);
                return false;
            }
            // Compared after trimming both fields, so differing outer spaces still match.
            if (!newPasswd.Equals(confirmPasswd)) {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010004), LanguageManager.getValueEx(2000), false);
                return false;
            }
        }
        return true;
    }

    /* 验证码验证 */
    bool ValicateVerifyCode()
    {
        // Only emptiness is checked, and without trimming, so a code of only spaces passes.
        if (string.IsNullOrEmpty(_verifyCode.text)) {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010035), LanguageManager.getValueEx(2000), false);
            return false;
        }
        return true;
    }
    

    void VerifyCodeNotify(int id, object param)
    {
        // Only sets the flag; Update reads the manager's request time to work out what to show.
        _bIsCoundDown = true;
    }
}
