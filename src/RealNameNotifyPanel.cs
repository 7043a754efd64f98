/*
 * Shows a form that checks a typed name and ID number, saves a setting marking the check as done,
 * and then closes. When torn down it broadcasts realNameSucc, which the update controller waits
 * for before moving on toward entering the game. The saved setting is what lets that controller
 * skip this window on later runs.
 */
using QWData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RealNameNotifyPanel : WindowBase
{
    private QWButton _btnConfirm;
    private InputField _nameInput;
    private InputField _idInput;

    public RealNameNotifyPanel()
    {
    }

    protected override void OnInitView()
    {
        base.OnInitView();
        this._btnConfirm = this._window.Find("BtnComfirm").GetComponent<QWButton>();
        this._nameInput = this._window.Find("Name").GetComponent<InputField>();
        this._idInput = this._window.Find("ID").GetComponent<InputField>();
        this._btnConfirm.onClickFunc = new Action(this.OnBtnConfirmClicked);
    }

    protected override void onShow()
    {
        base.onShow();
        // The close button is hidden unless the REAL_NAME_CLOSE_BUTTON switch is on.
        this._btnClose.gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.REAL_NAME_CLOSE_BUTTON, false));
    }

    protected override void onDestroy()
    {
        base.onDestroy();
        // The event is sent only while the event system singleton exists, so a teardown after it
        // is gone raises no event.
        if (QWLib.Singleton<QWLib.EventSystem>.IsCreatedInstance())
        {
            QWLib.EventSystem.SendEvent(Event_Update.realNameSucc, null);
        }
    }

    private void OnBtnConfirmClicked()
    {
        string txt = this._nameInput.text;
        string str2 = this._idInput.text;
        // Checks run in order and stop at the first failure, each with its own message. The name
        // needs two or more characters and must pass the Chinese-text check, so a one-character
        // name fails here before the ID is checked.
        if (string.IsNullOrEmpty(txt) || txt.Length < 2 || !GlobalTool.validateChineseAction(txt))
        {
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10220013), null);
            return;
        }
        if (string.IsNullOrEmpty(str2))
        {
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10220014), null);
            return;
        }
        if (!GlobalTool.ValidateId(str2))
        {
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10220012), null);
            return;
        }
        // Saving 1 here is the value showRealNamePanel reads to skip this window next time.
        QWLib.Utility.SettingTool.Save("RealName_Notify", 1);
        this.clickClose();
    }

    protected override void clickClose()
    {
        base.clickClose();
    }
}
