/*
 * Confirmation dialog for making a drift bottle. onStart fills the value, torpedo count and
 * password fields from the ConfirmDataModel passed as window data. Confirm sends the count and
 * password to DriftBottleManager.ReqMake. The MAKE_RESPONSE handler either shows the mapped error
 * text or closes with a localized toast. Cancel closes without sending anything.
 */
using QWLib;
using QWData;
using UnityEngine.UI;

public class DriftBottleMakeConfirmWindow : WindowBase
{
    private QWText _txtValue;
    private QWText _txtNum;
    private InputField _inputPwd;

    private QWButton _btnCancel;
    private QWButton _btnConfirm;

    protected override void OnInitView()
    {
        base.OnInitView();
        _btnConfirm = UITools.findChild<QWButton>(_transform, "window/BtnConfirm");
        _inputPwd = UITools.findChild<InputField>(_transform, "window/BottomList/Surplus/GivePassword");
        _txtValue = UITools.findChild<QWText>(_transform, "window/BottomList/Value/Content");
        _txtNum = UITools.findChild<QWText>(_transform, "window/BottomList/GiveTorpedoCount/Content");
        _btnCancel = UITools.findChild<QWButton>(_transform, "window/BtnCancle");
        _btnConfirm.onClickFunc = onClickConfirm;
        _btnCancel.onClickFunc = onClose;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_DriftBottle.MAKE_RESPONSE, MakeBottleCB);
    }

    /// <summary>
    /// 回调(0：成功，非0错误码)
    /// </summary>
    private void MakeBottleCB(int nEvent, object param)
    {
        // The payload is unboxed, so it must be a boxed int; any other type throws
        // InvalidCastException.
        int result = (int)param;
        if(result != 0)
        {
            string rtn = DataModule<DataDriftBottle>.Instance.GetTipsByErrCode(result);
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(rtn);
        }
        else
        {
            Close();
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280050));
        }
    }

    protected override void onStart()
    {
        base.onStart();
        // The as-cast yields null when data is not a ConfirmDataModel, and the next line then
        // throws.
        ConfirmDataModel model = this.data as ConfirmDataModel;
        this._txtValue.text = model.Value;
        this._txtNum.text = model.TropedoNum.ToString();
        this._inputPwd.text = model.Pwd;
    }

    private void onClickConfirm()
    {
        // The count is sent as the displayed text, so the request uses whatever onStart wrote into
        // _txtNum.
        DriftBottleManager.Instance.ReqMake(_txtNum.text, _inputPwd.text);
    }
}
