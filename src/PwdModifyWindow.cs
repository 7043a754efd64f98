/*
 * Changes the account password from three inputs: the current password, the new one and the
 * repeated new one. Confirm runs a chain of checks that stops at the first failure and shows a
 * one-button notice. Only when every check passes is an UpdatePassword request sent. Cancel closes
 * the window directly, and the window also closes when the account-info update event fires.
 */
using System;
using System.Text.RegularExpressions;
using QWLib;
using QWPacket;
using UnityEngine;
using UnityEngine.UI;

public class PwdModifyWindow : WindowBase
{
    InputField _originPswInput;
    InputField _newPswInput;
    InputField _confirmPswInput;
    QWButton _btnConfirm;
    QWButton _btnCancel;

    protected override void OnInitView()
    {
        base.OnInitView();

        _originPswInput = UITools.findChild<InputField>(_window.transform, "OriginalPassword", false);
        _newPswInput = UITools.findChild<InputField>(_window.transform, "Password", false);
        _confirmPswInput = UITools.findChild<InputField>(_window.transform, "PasswordConfirm", false);

        QWButton.initButton(_window.transform, "btnConfirm", modifyPsw, true);
        QWButton.initButton(_window.transform, "btnCancel", Close, true);

        Register(Event_Commen.recvUpdateAccountInfo, RecvUpdate);
    }

    private void RecvUpdate(int id, object param)
    {
        Close();
    }

    void modifyPsw()
    {
        if (valicatePassword())
            ManagerBase<AccountManger, IAccountManger>.Instance.UpdateUserInfo(_originPswInput.text,UserInfoUpdateOperateCodeType.UpdatePassword, _newPswInput.text);
    }

    bool valicatePassword()
    {
        // The three emptiness checks share one message key. Only the mismatch and the new-password
        // rules below use other keys.
        if (string.IsNullOrEmpty(_originPswInput.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010003), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        if (string.IsNullOrEmpty(_newPswInput.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010003), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        if (string.IsNullOrEmpty(_confirmPswInput.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010003), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        else if (!_newPswInput.text.Equals(_confirmPswInput.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10010004), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        // Matches any character from U+4E00 to U+9FA5, the common CJK ideograph block. One such
        // character anywhere in the new password rejects it. The confirm copy needs no separate
        // check because it already equals the new one.
        Regex regex = new Regex("[\\u4e00-\\u9fa5]+");
        if (regex.IsMatch(_newPswInput.text))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100064), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        // Length must be 8 to 16 UTF-16 chars inclusive, and both bounds share one message:
        // "abc1234" (7) and a 17-character value fail the same way. The current password is
        // checked only for being non-empty.
        if (_newPswInput.text.Length > 16)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100065), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        else if (_newPswInput.text.Length < 8)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10100065), LanguageManager.getValueEx(2000), false, true);
            return false;
        }
        return true;
    }
}
