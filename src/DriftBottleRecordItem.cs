/*
 * Shows one drift bottle record as a table row: the owner (or a fixed text when uin is 0), bottle
 * id, item count, time, password and status, with copy, change-password and take-back buttons.
 * init stores the RecordItemData and sets the button and status visibility, and show fills the
 * texts from it. Take-back and password change each register a one-shot event listener before
 * calling the manager or opening the window. Their callbacks update the row and remove the
 * listener. Clear sets the data to null, so show and the button handlers read nothing useful until
 * init stores a record again.
 */
using QWData;
using QWLib;
using static QWLib.Utility;
using UnityEngine;
using UnityEngine.UI;

//漂流瓶 - 记录
public class DriftBottleRecordItem : UITableItemBase
{
    private QWText _txtPlayerId;
    private QWText _txtBottleId;
    private QWText _txtCount;
    private QWText _txtTime;
    private QWText _txtPwd;
    private QWText _txtStatus;

    private QWButton _btnCopy;
    private QWButton _btnModifyPwd;
    private QWButton _btnBackup;

    /// <summary>
    /// Record shown by this row; init sets it, and ChangePwdCB writes the new password back into
    /// it.
    /// </summary>
    private RecordItemData _bottleData;
    /// <summary>
    /// Password window opened from this row; ChangePwdCB checks it to tell whether the password
    /// event belongs to this row.
    /// </summary>
    private WindowBase _pwdWindow;

    protected override void OnInitView()
    {
        base.OnInitView();

        //ID
        _txtPlayerId = UITools.findChild<QWText>(_transform, "Nick");
        //瓶子编号
        _txtBottleId = UITools.findChild<QWText>(_transform, "ID");
        //瓶子物品数量
        _txtCount = UITools.findChild<QWText>(_transform, "Count");
        //扔瓶子/捞瓶子的时间
        _txtTime = UITools.findChild<QWText>(_transform, "Time");
        //瓶子编号密码
        _txtPwd = UITools.findChild<QWText>(_transform, "Password");
        //瓶子状态
        _txtStatus = UITools.findChild<QWText>(_transform, "State/Give");

        //复制按钮
        _btnCopy = UITools.findChild<QWButton>(_transform, "btnCopy1");
        _btnCopy.onClickFunc = onClickCopy;

        //修改密码
        _btnModifyPwd = UITools.findChild<QWButton>(_transform, "btnCopy2");
        _btnModifyPwd.onClickFunc = onClickModifyPwd;

        //回收
        _btnBackup = UITools.findChild<QWButton>(_transform, "btnOff");
        _btnBackup.onClickFunc = onClickBackup;
    }

    private void onClickBackup()
    {
        // The listener is replaced on each click and removed once the response arrives.
        UnRegister(Event_DriftBottle.TAKEBACK_RESPONSE, ReqTakeBackBottleCB);
        Register(Event_DriftBottle.TAKEBACK_RESPONSE, ReqTakeBackBottleCB);
        // The manager is asked to take the bottle back by its id, and the result comes back as
        // TAKEBACK_RESPONSE.
        MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.ReqTakeBack(_bottleData.id);
    }
    private void ReqTakeBackBottleCB(int nEvent, object param)
    {
        UnRegister(Event_DriftBottle.TAKEBACK_RESPONSE, ReqTakeBackBottleCB);
        // The event carries an int result code, and only 0 counts as success.
        int result = (int)param;

        if (result == 0)
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280031));
            // Status 2 sets its own status text and hides all three buttons, because only status 0
            // shows them.
            SetBackupBtnStatus(2);
        }
        else
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280032));
        }
    }
    private void onClickModifyPwd()
    {
        // A limit of 0 means unlimited changes; otherwise a change is allowed while the used count
        // is below the limit, e.g. limit 3 with 2 used opens the window, 3 used shows the toast.
        if (DataModule<DataDriftBottle>.Instance.ConditionData.maxChangePwdCount == 0 || DataModule<DataDriftBottle>.Instance.ConditionData.maxChangePwdCount > _bottleData.curChangePwdCount)
        {
            // Registered before the window opens so the new password reaches this row; ChangePwdCB
            // removes it after one use, and takes the password only while this row's window is
            // open.
            Register(Event_DriftBottle.REFRESH_PAGE_PWD, ChangePwdCB);

            _pwdWindow = WindowManager.AddSubWindow<DriftBottleChangePwdWinow>(true, true, _bottleData);
        }
        else
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280108));//您修改的次数已用完
        }
    }
    private void ChangePwdCB(int nEvent, object param)
    {
        // The event carries the new password as a string; a non-string param leaves pwd null. A
        // row whose window was closed unchanged only drops its listener, as the change is another
        // row's.
        if (!_pwdWindow.IsNullOrDestroyed())
        {
            _bottleData.pwd = param as string;
            show();
        }

        UnRegister(Event_DriftBottle.REFRESH_PAGE_PWD, ChangePwdCB);
    }

    private void onClickCopy()
    {
        // The clipboard text and the toast use different format strings, both filled with the
        // bottle id and password.
        GlobalTool.onCopyStr(string.Format(LanguageManager.getValueEx(10280029), _bottleData.id, _bottleData.pwd));

        ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(string.Format(LanguageManager.getValueEx(10280030), _bottleData.id, _bottleData.pwd));
    }

    public override void Clear()
    {
        _bottleData = null;
    }

    public override void init(object data)
    {
        _bottleData = data as RecordItemData;

        // Type 0 shows the buttons and the status container, and other types hide them.
        // SetBackupBtnStatus runs next and sets the three buttons again from the status, so their
        // final visibility follows the status.
        SetBtnActive(_bottleData.type == 0);

        SetBackupBtnStatus(_bottleData.status);

        initButtonColor(_btnBackup);
        initButtonColor(_btnModifyPwd);
    }

    public override void show()
    {
        // A uin of 0 shows a fixed text instead of the formatted player id.
        if (_bottleData.uin == 0)
        {
            _txtPlayerId.text = LanguageManager.getValueEx(10280028);
        }
        else
        {
            _txtPlayerId.text = string.Format(LanguageManager.getValueEx(10280056), _bottleData.uin.ToString());
        }
        
        _txtBottleId.text = "ID:" + _bottleData.id;
        _txtCount.text = _bottleData.itemNum.ToString();
        // The record time is a Unix timestamp, shown as year.month.day hour:minute:second.
        _txtTime.text = DateTimeTool.UnixTimestampToDateTime(_bottleData.time).ToString("yyyy.MM.dd HH:mm:ss");
        _txtPwd.text = string.Format(LanguageManager.getValueEx(10280055), _bottleData.pwd.ToString());
    }

    private void SetBackupBtnStatus(uint status)
    {
        // Statuses 0 to 3 each pick a text; any other value leaves the previous status text in
        // place.
        switch (status)
        {
            case 0:
                _txtStatus.text = LanguageManager.getValueEx(10280033);
                break;
            case 1:
                _txtStatus.text = LanguageManager.getValueEx(10280034);
                break;
            case 2:
                _txtStatus.text = LanguageManager.getValueEx(10280035);
                break;
            case 3:
                _txtStatus.text = LanguageManager.getValueEx(10280036);
                break;
            default:
                break;
        }

        // The copy, change-password and take-back buttons are shown only while the status is 0.
        bool bo = status == 0;
        _btnCopy.gameObject.SetActive(bo);
        _btnModifyPwd.gameObject.SetActive(bo);
        _btnBackup.gameObject.SetActive(bo);
    }
    private void SetBtnActive(bool bo)
    {
        _btnCopy.gameObject.SetActive(bo);
        _btnBackup.gameObject.SetActive(bo);
        _btnModifyPwd.gameObject.SetActive(bo);

        // The parent of the status text is hidden, so its whole container goes with the buttons.
        _txtStatus.transform.parent.gameObject.SetActive(bo);
    }
    private void initButtonColor(QWButton btn)
    {
        // Resets the button image tint to white.
        btn.GetComponent<Image>().color = Color.white;
    }
}
