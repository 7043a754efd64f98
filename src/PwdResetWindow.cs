/*
 * Drives the reset-password window. It wires the reset and verify-code buttons to four input
 * fields, then requests a verification code either for an account chosen through the
 * account-selection event or for the typed phone number. It sends the reset request only after all
 * inputs pass validation. While a countdown runs, Update disables the verify-code button each
 * frame and shows the seconds left, measured from the request time held by VerifyCodeManager. The
 * countdown starts when a code notification arrives, or at init if one is already running, and the
 * window closes when the reset succeeds.
 */
using QWLib;
using QWPacket;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;

/// <summary>
/// 重置密码窗口
/// </summary>
public class PwdResetWindow : WindowBase
{
    private InputField _phone;
    private InputField _verifyCode;
    private InputField _newPassword;
    private InputField _confirmPassword;

    private QWButton _btnVerifyCode;
    private QWText _verifyCodeTxt;
    /// <summary>
    /// True while the verify-code button should show the countdown. VerifyCodeNotify or init sets
    /// it, and Update clears it when the time runs out.
    /// </summary>
    private bool _bIsCoundDown = false;

    /// <summary>
    /// Set only by OnSelect for ResetPwd accounts. When it is not null, resetPwd uses its account,
    /// channel and source instead of the typed phone number.
    /// </summary>
    private QueryAccountInfo _resetAccount = null;  // 重置账户

    protected override void OnInitView()
    {
        base.OnInitView();

        // 按钮初始化
        QWButton.initButton(_window.transform, "btnReset", resetPwd);
        _btnVerifyCode = QWButton.initButton(_window.transform, "btnVerification", getVerifyCode);

        // 输入框初始化
        _phone = UITools.findChild<InputField>(_window.transform, "Phone");
        _newPassword = UITools.findChild<InputField>(_window.transform, "Password");
        _confirmPassword = UITools.findChild<InputField>(_window.transform, "PasswordConfirm");
        _verifyCode = UITools.findChild<InputField>(_window.transform, "Verification");

        // The countdown label is the QWText child of the verify-code button, so the button must be
        // found before this lookup.
        _verifyCodeTxt = UITools.findChild <QWText>(_btnVerifyCode.transform, "QWText");

        Register(Event_UI.OnResetPwdSuccess, new OnEventFunc(OnResetPwdSuccess));

        Register(Event_UI.OnSelectAccount, new OnEventFunc(OnSelect));
        Register(Event_UI.recvVerifyCodeNotify, new OnEventFunc(VerifyCodeNotify));

        // 验证码已发送过了,但是，界面还没初始化完成，需要根据时间起刷新验证码按钮UI。
        _bIsCoundDown = VerifyCodeManager.Instance.IsCountDown(180);
    }

    // 计时器
    private void Update()
    {
        if (_bIsCoundDown)
        {
            TimeSpan CurTime = DateTime.Now - VerifyCodeManager.Instance.ReqVerifyCodeTime;
            // Seconds left is 180 minus the seconds since the request. For example, a request
            // 175.4 s ago gives (int)4.6 = 4, shown as "4s". From 180 s on, the value is 0 or less
            // and the else branch re-enables the button.
            int iLastTime = (int)(180 - CurTime.TotalSeconds);
            if (iLastTime > 0)
            {
                _verifyCodeTxt.text = string.Format("{0}s", iLastTime);
                _btnVerifyCode.interactable = false;
                _btnVerifyCode.gameObject.GetComponent<Image>().color = Color.grey; 
            }
            else
            {
                // Clearing the flag stops the per-frame work, so the label and colour are restored
                // once.
                _bIsCoundDown = false;
                _verifyCodeTxt.text = LanguageManager.getValueEx(10010033);
                _btnVerifyCode.interactable = true;
                _btnVerifyCode.gameObject.GetComponent<Image>().color = Color.white; 
            }
        }
    }

    // 请求校验码
    private void OnSelect(int id, object param)
    {
        var account = (QueryAccountInfo)param;
        if (account.IsNullOrDestroyed())
            return;

        // Selections made for other purposes are ignored, so only ResetPwd selections drive this
        // window.
        if(account.type != QueryAccountType.ResetPwd)
        {
            return;
        }

        // Kept so that the later reset uses the same account, source and channel as this code
        // request.
        _resetAccount = account;
        ReqVerifyCodeInfo reqData = new ReqVerifyCodeInfo();
        reqData.phoneNum = account.account;
        reqData.source = account.source;
        reqData.channel = account.channel;
        PwdResetManager.Instance.ReqResetPwdVerifyCode(reqData);
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    private void getVerifyCode()
    {
        // The phone number is validated first, so an empty or malformed number shows a notice and
        // requests nothing.
        if (valicatePhone())
        {
           // When QueryResetAccount returns true, no code request is sent from here. When it
           // returns false, the code is requested directly for the trimmed number.
           if (!QueryAccountManager.Instance.QueryResetAccount(_phone.text.Trim()))
           {
              PwdResetManager.Instance.ReqResetPwdVerifyCode(_phone.text.Trim());
           }
        }
    }

    /// <summary>
    ///  点击确认
    /// </summary>
    private void resetPwd()
    {
        // Validation stops at the first failing check, and only that check's message is shown.
        if (!valicatedParam())
            return;

        // 用其他账户重置密码
        if (!_resetAccount.IsNullOrDestroyed())
        {
            ReqResetPwdInfo reqInfo = new ReqResetPwdInfo();
            reqInfo.phoneNum = _resetAccount.account;
            reqInfo.verifyCode = _verifyCode.text;
            reqInfo.passwd = _newPassword.text;
            reqInfo.channel = _resetAccount.channel;
            reqInfo.source = _resetAccount.source;
            PwdResetManager.Instance.ReqResetPwd(reqInfo);   
            return;
        }
        
        // 用输入的手机号重置密码
        PwdResetManager.Instance.ReqResetPwd(_phone.text, _newPassword.text, _verifyCode.text);
    }

    private bool valicatedParam()
    {
        // Short-circuits in the order phone, code, password, so one click shows at most one
        // notification.
        return valicatePhone() && valicateVerifyCode() && valicatePassword();
    }

    /// <summary>
    /// 验证手机号是否为空,是否格式正确
    /// </summary>
    private bool valicatePhone()
    {
        if (string.IsNullOrEmpty(_phone.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010053), LanguageManager.getValueEx(2000), false, true);

            return false;
        }

        if (!GlobalTool.IsPhoneNum(_phone.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010002), LanguageManager.getValueEx(2000), false, true);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 验证输入的密码
    /// </summary>
    private bool valicatePassword()
    {
        if (string.IsNullOrEmpty(_newPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010031), LanguageManager.getValueEx(2000), false, true);
            
            return false;
        }

        // Rejects any password that contains a character in the U+4E00–U+9FA5 ideograph range.
        Regex chiter = new Regex(@"[\u4e00-\u9fa5]+");
        if (chiter.IsMatch(_newPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100064), LanguageManager.getValueEx(2000), false, true);
            return false;
        }

        // Length must be 6 to 16 characters inclusive, so 5 is rejected and 16 is accepted. Both
        // out-of-range cases use the same message id.
        if (_newPassword.text.Length < 6)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010020), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        else if(_newPassword.text.Length > 16)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010020), LanguageManager.getValueEx(2000), false, true);
            return false;
        }

        if (string.IsNullOrEmpty(_confirmPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010032), LanguageManager.getValueEx(2000), false, true);
            return false;
        }

        // String.Equals(string) compares ordinally, so the two entries must match exactly,
        // including case.
        if (!_newPassword.text.Equals(_confirmPassword.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010004), LanguageManager.getValueEx(2000), false, true);

            return false;
        }

        return true;
    }

    /// <summary>
    /// 验证验证码
    /// </summary>
    private bool valicateVerifyCode()
    {
        if (string.IsNullOrEmpty(_verifyCode.text))
        {
           MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
           MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010035), LanguageManager.getValueEx(2000), false, true);
           
           return false;
        }

        return true;
    }

    /// <summary>
    /// 重置密码成功后，关闭窗口
    /// </summary>
    private void OnResetPwdSuccess(int id, object go)
    {
        Close();
    }

    /// <summary>
    /// 收到验证码信息
    /// </summary>
    private void VerifyCodeNotify(int id, object param)
    {
        // Only starts the countdown. Update works out the remaining time from VerifyCodeManager's
        // request time on each frame.
        _bIsCoundDown = true;
    }
}
