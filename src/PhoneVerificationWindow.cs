/*
 * Shows the user's stored mobile number and lets them request a verification code and submit it to
 * bind the phone for sharing. A 180-second cooldown flag is read from VerifyCodeManager at init
 * and set again whenever a code notification arrives. While the flag is set, Update counts down
 * from the manager's request timestamp and keeps the request button disabled. The bind result
 * comes back as an int event parameter: 1 closes the window, and any other value is shown as a
 * localized toast.
 */
using System;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class PhoneVerificationWindow : WindowBase
{
    private QWText _txtPhone;
    private InputField _inputCode;
    private QWText _txtVerification;
    private QWButton _btnVerification;
    private QWButton _btnComfirm;
    private bool _bIsCoundDown;

    protected override void OnInitView()
    {
        base.OnInitView();

        _txtPhone = UITools.findChild<QWText>(_window, "Phone/Text", false);
        _inputCode = UITools.findChild<InputField>(_window, "Code", false);
        _txtVerification = UITools.findChild<QWText>(_window, "BtnVerification/QWText", false);
        _btnVerification = UITools.findChild<QWButton>(_window, "BtnVerification", false);
        _btnComfirm = UITools.findChild<QWButton>(_window, "BtnComfirm", false);
        _btnVerification.onClickFunc = OnBtnVerificationClick;
        _btnComfirm.onClickFunc = OnBtnComfirm;

        _txtPhone.text = DataModule<QWData.DataUser>.Instance.mobile;

        // Reopening the window inside the cooldown resumes the countdown instead of leaving the
        // button enabled.
        _bIsCoundDown = VerifyCodeManager.Instance.IsCountDown(180);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_UI.recvVerifyCodeNotify, VerifyCodeNotify);
        Register(Event_UI.recvShareBindPhone, OnShareBindPhone);
    }

    void Update()
    {
        if (!_bIsCoundDown)
            return;

        TimeSpan timeSpan = DateTime.Now - VerifyCodeManager.Instance.ReqVerifyCodeTime;
        double totalSecond = timeSpan.TotalSeconds;
        // Example: a request 45.6 s ago gives (int)(180 - 45.6) = 134, shown as "134s". After 180
        // s or more the value is 0 or negative, and the else branch runs.
        int timeLeft = (int)(180 - totalSecond);
        if (timeLeft > 0)
        {
            _txtVerification.text = string.Format("{0}s", timeLeft);
            _btnVerification.SetEnable(false, true);
        }
        else
        {
            // Clearing the flag stops the per-frame work until the next code notification.
            _bIsCoundDown = false;
            _txtVerification.text = LanguageManager.getValueEx(10010033);
            _btnVerification.SetEnable(true, true);
        }
    }

    private void OnBtnVerificationClick()
    {
        VerifyCodeManager.Instance.GetVerifyCode(ReqVerifyCodeType.ShareBindPhone, DataModule<QWData.DataUser>.Instance.mobile);
    }

    private void OnBtnComfirm()
    {
        string verifyCode = _inputCode.text.Trim();
        // Trim runs first, so input made only of spaces counts as empty and is never sent.
        if (verifyCode.IsNullOrEmpty())
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10010035));
            return;
        }

        ShareManager.Instance.ShareBindPhone(verifyCode);
    }

    private void VerifyCodeNotify(int id, object param)
    {
        _bIsCoundDown = true;
    }

    private void OnShareBindPhone(int id, object param)
    {
        int result = (int)param;
        if (result == 1)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10100067));
            Close();
            return;
        }

        // Any result other than 1 is used directly as a language key for the toast text.
        TipsManager.Instance.CreateToast(LanguageManager.getValueEx(result));
    }
}
