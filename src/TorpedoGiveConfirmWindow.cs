/*
 * Confirmation dialog for giving torpedoes to another user. It shows the recipient, count, icon
 * and value from a TorpedoGiveConfirmPanelModel passed as window data, and asks for a password
 * before sending the present request. OnInitView binds the widgets and shows or hides the consume
 * and surplus rows by a single switch flag. onShow fills the widgets from the model.
 * OnBtnConfirmClick checks the password length and forwards the model's recipient, count and item
 * id to PropsManager. Tracking events are sent when password editing ends, on confirm and on
 * close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;

public class TorpedoGiveConfirmWindow : WindowBase
{
    private Text _txtGiveNick;
    private Text _txtGiveUin;
    private Text _txtGiveTropedoCount;
    private Text _txtValue;
    private Text _txtConsumeValue;
    private Text _txtSurplusValue;

    private Image _imgGiveTropedoIcon;

    private InputField _inputPwd;
    private QWButton _btnCancle;
    private QWButton _btnConfirm;

    /// <summary>
    /// Set in onShow; it must be non-null when confirm is clicked, which requires onShow to have
    /// received a model.
    /// </summary>
    private TorpedoGiveConfirmPanelModel model;

    protected override void OnInitView()
    {
        base.OnInitView();

        _btnCancle = UITools.findChild<QWButton>(_window, "BtnCancle");
        _btnConfirm = UITools.findChild<QWButton>(_window, "BtnConfirm");

        // Cancel goes through the same close path, so it also sends the close tracking event.
        _btnCancle.onClickFunc = clickClose;
        _btnConfirm.onClickFunc = OnBtnConfirmClick;

        _inputPwd = UITools.findChild<InputField>(_window, "BottomList/InputPwd");
        // Fires a tracking event each time editing ends, whatever the entered text.
        _inputPwd.onEndEdit.AddListener((o)=>
        {
            ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020013);
        });

        _imgGiveTropedoIcon = UITools.findChild<Image>(_window, "BottomList/GiveTorpedoCount/Icon");

        _txtGiveNick = UITools.findChild<Text>(_window, "BottomList/GiveNick/Content");
        _txtGiveUin = UITools.findChild<Text>(_window, "BottomList/ID/Content");
        _txtGiveTropedoCount = UITools.findChild<Text>(_window, "BottomList/GiveTorpedoCount/Content");

        _txtValue = UITools.findChild<Text>(_window, "BottomList/Value/Content");

        GameObject goConsumer = _window.Find("BottomList/Consume").gameObject;

        _txtConsumeValue = UITools.findChild<Text>(_window, "BottomList/Consume/Content");

        // The consume and surplus rows follow the same switch flag, which is read once when the
        // view is built.
        goConsumer.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TORPEDO_QUTO));

        GameObject goSurplus = _window.Find("BottomList/Surplus").gameObject;
        _txtSurplusValue = UITools.findChild<Text>(_window, "BottomList/Surplus/Content");

        goSurplus.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TORPEDO_QUTO));
    }

    protected override void onShow()
    {
        base.onShow();

        // Direct cast, so data of another type throws; null skips filling and leaves the previous
        // texts in place.
        model = (TorpedoGiveConfirmPanelModel)_data;
        if (model != null)
        {
            _txtGiveTropedoCount.text = model.giveTorpedoCount.ToString();
            ImageEx.setPic(_imgGiveTropedoIcon, "Atlas/Shop/Shop", model.givePropsIcon);

            _txtGiveNick.text = model.giveNick;

            _txtGiveUin.text = model.giveUin.ToString();
            // The same value is shown twice: as a western money string in the consume row and in
            // capital form in the value row.
            _txtConsumeValue.text = GlobalTool.formateMoney(model.giveTorpedoValue, GlobalTool.FormateMoneyType.TypeWestern);

            _txtValue.text = GlobalTool.TransToCapital(model.giveTorpedoValue.ToString());
            _txtSurplusValue.text = GlobalTool.formateMoney(model.leftPresentPriceToday, GlobalTool.FormateMoneyType.TypeWestern);

            // Clears any password typed during a previous showing.
            _inputPwd.text = string.Empty;
        }
    }

    void OnBtnConfirmClick()
    {
        ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020015);

        // Trimmed before the checks, so surrounding spaces neither count toward the length nor get
        // sent.
        string mPassWord = _inputPwd.text.Trim();

        if (string.IsNullOrEmpty(mPassWord))
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10010011));
            return;
        }

        // The accepted length is 6 to 15 characters inclusive. For example, 5 or 16 characters
        // show the same toast, while an empty value has its own toast.
        if (mPassWord.Length < 6)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(126006));
            return;
        }

        if (mPassWord.Length > 15)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(126006));
            return;
        }

        // Only the input is cleared here after the request is sent.
        MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentProps(model.giveUin, model.giveTorpedoCount, model.itemId,
            mPassWord);

        _inputPwd.text = string.Empty;
    }

    protected override void clickClose()
    {
        base.clickClose();

        // The close tracking event is sent after the base close runs.
        ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020014);
    }
}
