/*
 * Popup that sets a new password on one drift bottle record passed in as window data. Confirm
 * checks the input and asks the drift bottle manager to send the change, and the reply arrives as
 * a CHANGE_PWD_RESPONSE event. On code 0 it broadcasts the new password, counts the change on the
 * record and closes; any other code toasts the text looked up for that code.
 */
using UnityEngine;
using UnityEngine.UI;

using QWLib;
using QWData;
using QWPacket;

using DG.Tweening;

public class DriftBottleChangePwdWinow : WindowBase
{
    private InputField _inputPwd;
    private QWButton _btnConfirm;
    private string _bottleID;
    private QWButton _btnMask;
    private QWText _txtTips;
    private QWText _txtResetTips;

    RecordItemData _bottleData;

    protected override void OnInitView()
    {
        base.OnInitView();

        _inputPwd = UITools.findChild<InputField>(_transform, "window/NewPassword", false);
        _btnMask = UITools.findChild<QWButton>(_transform, "mask", false);
        _btnConfirm = UITools.findChild<QWButton>(_transform, "window/BtnConfirm", false);
        _txtResetTips = _transform.FindChild<QWText>("window/Tips", false);
        _txtTips = _transform.FindChild<QWText>("window/Text", false);

        _btnMask.onClickFunc = this.OnClickMask;
        _btnConfirm.onClickFunc = this.OnClickConfirm;
    }

    void OnClickMask()
    {
        this.onClose();
    }

    void OnClickConfirm()
    {
        // Empty input and input under 4 characters are refused with a toast, and no request goes
        // out; for example, "123" passes this check but fails the next one.
        if (_inputPwd.text.IsNullOrEmpty())
        {
            QWLib.ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10010011));
            return;
        }

        if (_inputPwd.text.Length < 4)
        {
            QWLib.ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280045));
            return;
        }

        MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqChangePwd(_bottleID, _inputPwd.text);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        this.Register(Event_DriftBottle.CHANGE_PWD_RESPONSE, this.ChangePwdCB);
    }

    void ChangePwdCB(int nEvent, object param)
    {
        int code = (int)param;

        switch (code)
        {
            case 0:
                {
                    QWLib.ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10010010));

                    QWLib.EventSystem.SendEvent(Event_DriftBottle.REFRESH_PAGE_PWD, _inputPwd.text);

                    // This changes the shared record object itself, so later reads of its count
                    // see the change; with a maximum of 3 and 1 used, the count becomes 2.
                    _bottleData.curChangePwdCount++;

                    this.RefreshTips();
                    this.Close();
                }
                break;
            default:
                {
                    string errorTips = DataModule<DataDriftBottle>.Instance.GetTipsByErrCode(code);
                    QWLib.ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(errorTips);
                }
                break;
        }
    }

    protected override void onStart()
    {
        base.onStart();

        // data must be a RecordItemData, because the as-cast yields null otherwise and reading id
        // then throws.
        _bottleData = data as RecordItemData;
        _bottleID = _bottleData.id;
        this.RefreshTips();
        this.TipsSwitch();
    }

    void RefreshTips()
    {
        // Remaining changes are the maximum minus the used count; for example, 3 - 1 = 2 is shown
        // in the tips text.
        int canUseCount = DataModule<DataDriftBottle>.Instance.ConditionData.maxChangePwdCount - _bottleData.curChangePwdCount;

        _txtTips.text = string.Format(LanguageManager.getValueEx(10280027), canUseCount);
    }

    void TipsSwitch()
    {
        // A maximum of zero hides both tip texts.
        bool bFlag = DataModule<DataDriftBottle>.Instance.ConditionData.maxChangePwdCount != 0;
        _txtResetTips.gameObject.SetActive(bFlag);
        _txtTips.gameObject.SetActive(bFlag);
    }
}
