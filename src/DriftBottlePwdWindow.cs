/*
 * Password prompt for opening a drift bottle whose ID arrives as window data. onStart shows the ID
 * and the remaining error count when data is present and marks the bottle as real; otherwise it
 * hides both labels. The OK button checks, in order, for an empty password, a bottle that is not
 * real and no errors left, and only then calls ReqOpen. The OPEN_RESPONSE handler either reports
 * the error or announces the reward through SHOW_OPEN and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;

public class DriftBottlePwdWindow : WindowBase
{
    private Text _txtId;
    private InputField _inputPwd;
    private QWButton _btnOk;
    private Text _txtRemain;
    /// <summary>
    /// Set in onStart; it is false when no data was supplied, and OkBtnOnClick then refuses to
    /// send.
    /// </summary>
    private bool _isReal;

    protected override void OnInitView()
    {
        base.OnInitView();
        _inputPwd = UITools.findChild<InputField>(_transform, "window/Code/GivePassword");
        _txtId = UITools.findChild<QWText>(_transform, "window/ID");
        _btnOk = UITools.findChild<QWButton>(_transform, "window/BtnComfirm");
        
        _btnOk.onClickFunc = OkBtnOnClick;

        _txtRemain = UITools.findChild<QWText>(_transform, "window/Text");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        
        Register(Event_DriftBottle.OPEN_RESPONSE, OpenBottleCB);
    }

    private void OpenBottleCB(int nEvent, object param)
    {
        string s;
        DriftBottleOpenModel model = param as DriftBottleOpenModel;
        if(model.result != 0)
        {
            string rtn = DataModule<DataDriftBottle>.Instance.GetTipsByErrCode(model.result);
            // The error text serves as a format string with leftErrCount as its argument.
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(string.Format(rtn, model.leftErrCount));
            // For result codes 7 and 8 the remaining-attempts label stays as it was; every other
            // error refreshes it from leftErrCount.
            if(model.result != 7 && model.result != 8)
            {
                _txtRemain.text = string.Format(LanguageManager.getValueEx(10280027), model.leftErrCount);
            }
        }
        else
        {
            // On success the item id is looked up in the backpack data for its display name. The
            // name and the count form the message broadcast by SHOW_OPEN.
            string goodsName = DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(model.id).itemName;
            s = string.Format(LanguageManager.getValueEx(10280051),goodsName,model.num);
            EventSystem.SendEvent(Event_DriftBottle.SHOW_OPEN, s);
            Close();
        }
    }

    protected override void onStart()
    {
        base.onStart();
        if(!data.IsNullOrDestroyed())
        {
            _txtId.text = string.Format("ID: " + data.ToString());
            _txtRemain.text = string.Format(LanguageManager.getValueEx(10280027), DataModule<DataDriftBottle>.Instance.GetRemainErrCount());
            _isReal = true;
        }
        else
        {
            this._txtId.gameObject.SetActive(false);
            this._txtRemain.gameObject.SetActive(false);
            _isReal = false;
        }
    }

    private void OkBtnOnClick()
    {
        if(_inputPwd.text.IsNullOrEmpty())
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10010011));
            return;
        }
        if (!_isReal)
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(3003));
            return;
        }
        if(DataModule<DataDriftBottle>.Instance.GetRemainErrCount() <= 0)//剩余次数
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280053));
            return;
        }
        DriftBottleManager.Instance.ReqOpen(data.ToString(), _inputPwd.text);
    }
}
