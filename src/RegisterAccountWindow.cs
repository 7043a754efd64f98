/*
 * Drives the account-registration form: on init it binds four input fields and two buttons, seeds
 * the verification-code countdown, and subscribes to register-success and code-sent events. The
 * code button validates the phone and asks PwdResetManager for a code, and the code-sent event
 * then starts a 180-second countdown that Update renders on the button. The register button runs
 * phone, code and password checks in that order and submits through PwdResetManager. The success
 * event closes the window.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWLib;

/// <summary>
/// 注册账号
/// </summary>
public class RegisterAccountWindow : WindowBase
{
    private InputField _phone;

    /// <summary>
    /// 验证码
    /// </summary>
    private InputField _verifyCode;

    private InputField _newPassword;

    private InputField _confirmPassword;

    /// <summary>
    /// 获取按钮
    /// </summary>
    private QWButton _btnVerifyCode;

    private QWText _verifyCodeTxt;

    /// <summary>
    /// True while the code button should show remaining seconds. It is set at init or by the
    /// code-sent event, and cleared by Update when the time runs out.
    /// </summary>
    private bool _bIsCoundDown = false;   //验证码倒计时中 
    
    public RegisterAccountWindow()
    {
    }
    protected override void OnInitView()
    {
        base.OnInitView();

        _phone = UITools.findChild<InputField>(_window.transform, "Phone");

        _verifyCode = UITools.findChild<InputField>(_window.transform, "Verification");

        _newPassword = UITools.findChild<InputField>(_window.transform, "Password");

        _confirmPassword = UITools.findChild<InputField>(_window.transform, "PasswordConfirm");

        _btnVerifyCode = QWButton.initButton(_window.transform, "BtnVerification", OnBtnVerifyCodeClick);

        QWButton.initButton(_window.transform, "BtnRegister", OnBtnRegisterClick);

        _verifyCodeTxt = UITools.findChild<QWText>(_btnVerifyCode.transform, "QWText");

        // Seeds the flag from VerifyCodeManager with the same 180-second window Update uses, so a
        // countdown already running when the window opens keeps showing.
        _bIsCoundDown = VerifyCodeManager.Instance.IsCountDown(180); 

        Register(Event_UI.OnRegisterAccountSuccess, OnRegisterAccountSuccess);
        Register(Event_UI.recvVerifyCodeNotify, VerifyCodeNotify);
    }

    private void Update()
    {
        if (_bIsCoundDown)
        {
            // Remaining time comes from the manager's shared request timestamp rather than a local
            // timer, so it stays consistent if the window is reopened.
            TimeSpan span = DateTime.Now - VerifyCodeManager.Instance.ReqVerifyCodeTime;
            double _lTimeDis = span.TotalSeconds;
            // The cast truncates toward zero. For example, 175.4 s elapsed gives 4.6, shown as
            // "4s", while 180.2 s gives -0.2, which becomes 0 and ends the countdown.
            int seconds = (int) (180 - _lTimeDis);

            // Ending the countdown restores the button's interactivity, default label and white
            // tint. Otherwise the button is kept disabled and grey on every call.
            if (seconds <= 0)
            {
                _bIsCoundDown = false;

                _btnVerifyCode.interactable = true;
                _verifyCodeTxt.text = LanguageManager.getValueEx(10010033);
                _btnVerifyCode.gameObject.GetComponent<Image>().color = Color.white;
            }
            else
            {
                _btnVerifyCode.interactable = false;
                _verifyCodeTxt.text = string.Format("{0}s", seconds);
                _btnVerifyCode.gameObject.GetComponent<Image>().color = Color.grey;
            }
        }
    }

    private void OnBtnVerifyCodeClick()
    {
        //验证输入手机号码
        if (!ValicatePhone())
            return;

        // Sends the trimmed phone number. The countdown starts only when the code-sent
        // notification arrives, not here.
        PwdResetManager.Instance.ReqResetPwdVerifyCode(_phone.text.Trim());
    }

    private void OnBtnRegisterClick()
    {
        if (ValicatedParam())
        {
            // Submits only after all checks pass. The confirmation field is validated but not
            // sent.
            PwdResetManager.Instance.ReqRegisterAccount(_phone.text, _newPassword.text, _verifyCode.text);
        }
    }

    /// <summary>
    /// Stops at the first failing check, so the user sees one message at a time, in phone, code,
    /// password order.
    /// </summary>
    private bool ValicatedParam()
    {
        if (!ValicatePhone())
            return false;

        if (!ValicateVerifyCode())
            return false;

        if (!ValicatePassword())
            return false;

        return true;
    }

    /// <summary>
    /// 验证输入手机号码
    /// </summary>
    private bool ValicatePhone()
    {
        // Only emptiness is checked, so any non-empty text, including spaces, passes.
        if (string.IsNullOrEmpty(_phone.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010053), LanguageManager.getValueEx(2000));
            return false;
        }

        return true;
    }

    /// <summary>
    /// 验证输入密码
    /// </summary>
    private bool ValicatePassword()
    {
        if (string.IsNullOrEmpty(_newPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010031), LanguageManager.getValueEx(2000));
            return false;
        }

        // Rejects a password containing any character in the CJK ideograph range U+4E00 to U+9FA5.
        if (Regex.IsMatch(_newPassword.text, "[\u4e00-\u9fa5]+"))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100064), LanguageManager.getValueEx(2000));
            return false;
        }

        // The accepted length is 6 to 16 characters inclusive, and both bounds show the same
        // message.
        if (_newPassword.text.Length < 6)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010020), LanguageManager.getValueEx(2000));
            return false;
        }

        if (_newPassword.text.Length > 16)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010020), LanguageManager.getValueEx(2000));
            return false;
        }
        if (string.IsNullOrEmpty(_confirmPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010032), LanguageManager.getValueEx(2000));
            return false;
        }

        // The comparison is exact and case-sensitive.
        if (!_newPassword.text.Equals(_confirmPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010004), LanguageManager.getValueEx(2000));
            return false;
        }

        return true;
    }

    /// <summary>
    /// 验证码
    /// </summary>
    private bool ValicateVerifyCode()
    {
        if (string.IsNullOrEmpty(_verifyCode.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010035), LanguageManager.getValueEx(2000));
            return false;
        }

        return true;
    }

    private void OnRegisterAccountSuccess(int id, object go)
    {
        Close();
    }

    private void VerifyCodeNotify(int id, object param)
    {
        _bIsCoundDown = true;
    }

}
