/*
 * Shows and submits real-name verification. On start it subscribes to the authentication-status
 * event, shows a wait window and requests the current status. On enable, and again on each status
 * event, InitView fills the fields from the cached DataRealName record and locks or unlocks the
 * form by status. Submit sends the trimmed card and name only after ValicateParm passes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWPacket;
using QWData;

public class RealNamePanel : QWMonoBehaviour
{
    private QWButton btnSubmit;
    private InputField inputIdc;
    private InputField inputUserName;
    private Text txtVerifyInfo;

    protected override void onAwake()
    {
        base.onAwake();

        inputIdc = UITools.findChild<InputField>(this._transform, @"InputList/identityCard");

        inputUserName = UITools.findChild<InputField>(this._transform, @"InputList/userName");

        txtVerifyInfo = UITools.findChild<Text>(this._transform, @"InputList/verifyStatus/StatusText");
       
        btnSubmit = QWButton.initButton(this._transform, @"BtnSubmit", OnBtnSubmitClick);
    }

    /// <summary>
    /// The request goes out after the event is registered, so its reply is caught. InitView hides
    /// the wait window again when the reply's event arrives.
    /// </summary>
    protected override void onStart()
    {
        base.onStart();

        Register(Event_UI.OnRecvAuthenticationStatus, OnRecvAuthenticationStatus);

        WaitWindow.Instance.show();
        ReqMsgBase.GetNewItem<ReqIdentificationStatus>().req();
    }

    /// <summary>
    /// This fills the fields from whatever status data is already cached, before the new request is
    /// answered.
    /// </summary>
    private void OnEnable()
    {
        InitView();
    }

    private void OnBtnSubmitClick()
    {
        if (ValicateParm())
        {   
            // Validation reads the raw text, but the request sends the trimmed text.
            ReqMsgBase.GetNewItem<ReqAuthenticationStatus>().req(
                inputIdc.text.Trim(),
                inputUserName.text.Trim());
        }
    }

    /// <summary>
    /// Returns false at the first failed check after showing its message. An empty card field fails
    /// first. Both name checks show the same message.
    /// </summary>
    private bool ValicateParm()
    {
        if (Extension.IsNullOrEmpty(inputIdc.text))
        {
            NotifyMessage(LanguageManager.getValueEx(10220014));
            return false;
        }

        // A name shorter than two characters is rejected before GlobalTool.validateChineseAction
        // is consulted.
        if (inputUserName.text.Length < 2)
        {
            NotifyMessage(LanguageManager.getValueEx(10220013));
            return false;
        }

        if (!GlobalTool.validateChineseAction(inputUserName.text))
        {
            NotifyMessage(LanguageManager.getValueEx(10220013));
            return false;
        }

        return true;
    }

    /// <summary>
    /// The confirm button label is set on the shared MessageNotify before the message is shown.
    /// </summary>
    private void NotifyMessage(string msg)
    {
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
        MessageNotify.Instance.showNotify(msg);
    }

    private void OnRecvAuthenticationStatus(int nEvent, object param)
    {
        InitView();
    }

    private void InitView()
    {
        WaitWindow.Instance.hide();

        RealNameData data = DataModule<DataRealName>.Instance.getData();

        inputIdc.text = data.strIdentityCard;

        inputUserName.text = string.Empty;
        // All but the last character are masked. For example, a stored name "ABC" gives maskLength
        // 2, so the field shows "**C". An empty name gives 0 and an empty field.
        int maskLength = data.strUserName.Length > 0 ? data.strUserName.Length - 1 : 0;
        for (int i = 0; i < maskLength; i++)
        {
            inputUserName.text = inputUserName.text + "*"; 
        }        
        inputUserName.text = inputUserName.text + data.strUserName.Substring(maskLength);

        RealNameStatus eStatus = data.status;
        // Statuses not listed here leave the text, fields and button as they were.
        switch (eStatus)
        {
            // With no status, or after a failure, the masked values just written are cleared, so
            // the user types fresh input and can submit again.
            case RealNameStatus.None:
                txtVerifyInfo.text = LanguageManager.getValueEx(10220009);

                inputIdc.interactable = true;
                inputUserName.interactable = true;

                inputIdc.text = string.Empty;
                inputUserName.text = string.Empty;

                btnSubmit.gameObject.SetActive(true);
                break;
            // While reviewing, and once verified as adult or nonage, the fields are read-only and
            // the submit button is hidden.
            case RealNameStatus.Reviewing:
                txtVerifyInfo.text = LanguageManager.getValueEx(10220011);
                
                inputIdc.interactable = false;
                inputUserName.interactable = false;

                btnSubmit.gameObject.SetActive(false);
                break;
            case RealNameStatus.Adult:
            case RealNameStatus.Nonage:
                txtVerifyInfo.text = LanguageManager.getValueEx(10220007);

                inputIdc.interactable = false;
                inputUserName.interactable = false;

                btnSubmit.gameObject.SetActive(false);
                break;
            case RealNameStatus.Fail:
                txtVerifyInfo.text = LanguageManager.getValueEx(10220008);

                inputIdc.interactable = true;
                inputUserName.interactable = true;

                inputIdc.text = string.Empty;
                inputUserName.text = string.Empty;

                btnSubmit.gameObject.SetActive(true);
                break;
        }
    }
}
