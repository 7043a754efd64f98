/*
 * Runs a Unity panel for giving a torpedo item from the player's backpack to another user, chosen
 * by uin. OnInitView binds the widgets by hierarchy path. onStart fills the torpedo list, selects
 * its first entry and asks for the daily present quota. While the panel is enabled, handlers for
 * server replies are registered. The selected item, _giveCount, _giveUser, _value and
 * _leftPresentPriceToday are state shared by these handlers; every count change goes through
 * SetGiveCount, which clamps the count and feeds SetValue. A gift goes OnBtnGiveClick, then
 * ReqPresentPropsCheck, then PresentBarbetteCheckNotify opens a confirm window, and
 * PresentBarbetteNotify finishes by refreshing the quota and resetting the form.
 */
using QWData;
using QWLib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TorpedoGivePanel : QWMonoBehaviour
{
    #region Property(属性)
    private TorpedoListPanel _torpedoListPanel;
    private Text _txtSelTorpedoName;
    private Text _txtSelTorpedoCount;
    private Image _imgSelTorpedoIcon;
    private Text _txtTips;

    private QWButton _btnReset;
    private InputField _inputGiveNum;
    private QWButton _btnSub;
    private QWButton _btnAdd;
    private QWButton _btnMax;

    private InputField _inputGiveUin;
    private QWButton _btnGiveNick;
    private QWButton _btnGiveIDHistory;
    private GameObject _goBtnGiveIDHistoryOff;
    private GameObject _goBtnGiveIDHistoryOn;
    private GameObject _goGiveIDHistoryList;
    private UITable _tableGiveIDHistoryList;

    private Text _txtValue;
    private Text _txtQuota;
    private Text _txtGiveExplain;
    private QWButton _btnGive;

    private QWButton _btnHelp;

    /// <summary>
    /// Selected backpack entry, set only by SetSelPropsInfo, which ignores null; its
    /// itemInfoDetailModel supplies giveMinCount and sellPrice.
    /// </summary>
    private BackpackItemInfoModel _selTorpedoInfo;
    /// <summary>
    /// Recipient from UserInfoNotify; null means no recipient yet, and OnBtnGiveClick refuses to
    /// proceed then.
    /// </summary>
    private UserInfo _giveUser = null;
    /// <summary>
    /// Written only by SetGiveCount, so it never exceeds the item count or 50000, and is rounded
    /// down to a multiple of giveMinCount before the cap when _needTips is set.
    /// </summary>
    private uint _giveCount = 0;
    /// <summary>
    /// _giveCount times the item's sellPrice, computed in SetValue and passed on to the confirm
    /// window.
    /// </summary>
    private uint _value = 0;
    /// <summary>
    /// Remaining daily present quota from UserPresentInfoNotify, forwarded unchanged into the
    /// confirm model.
    /// </summary>
    private uint _leftPresentPriceToday;

    /// <summary>
    /// Confirm window opened on a passed check; PresentBarbetteNotify closes it after a successful
    /// gift.
    /// </summary>
    private WindowBase confirmPanel;
    /// <summary>
    /// True when the selected item's giveMinCount is above 1; it turns on rounding of counts down
    /// to multiples of giveMinCount and the tips text.
    /// </summary>
    private bool _needTips = false;
    #endregion

    #region Function(方法)
    /// <summary>
    /// Looks up every child widget by path and attaches click and end-edit handlers; the other
    /// methods use these fields without null checks.
    /// </summary>
    protected override void OnInitView()
    {
        base.OnInitView();

        _torpedoListPanel = UITools.findChild<TorpedoListPanel>(this._transform, "TorpedoList");
        // Picking another entry in the list goes through NotifyToggleSelectedChange, which may
        // first fetch the detail model.
        _torpedoListPanel.OnToggleSelectedChange = NotifyToggleSelectedChange;

        _btnReset = UITools.findChild<QWButton>(this._transform, "GiveInfo/BtnReset");
        _btnReset.onClickFunc = OnBtnResetClick;
        _inputGiveNum = UITools.findChild<InputField>(this._transform, "GiveInfo/GiveNum/Num");
        // The passed string is ignored; OnInputSubmit rereads the field text itself.
        _inputGiveNum.onEndEdit.AddListener(delegate (string o) { OnInputSubmit(o); });
        _btnSub = UITools.findChild<QWButton>(this._transform, "GiveInfo/GiveNum/Sub");
        _btnSub.onClickFunc = OnBtnSubClick;
        _btnAdd = UITools.findChild<QWButton>(this._transform, "GiveInfo/GiveNum/Add");
        _btnAdd.onClickFunc = OnBtnAddClick;
        _btnMax = UITools.findChild<QWButton>(this._transform, "GiveInfo/GiveNum/Max");
        _btnMax.onClickFunc = OnBtnMaxClick;

        _inputGiveUin = UITools.findChild<InputField>(this._transform, "GiveInfo/GiveID/InputID");
        _inputGiveUin.onEndEdit.AddListener(delegate (string o) { OnInputGiveUinSubmit(o); });
        _btnGiveNick = UITools.findChild<QWButton>(this._transform, "GiveInfo/GiveID/BtnNick");
        _btnGiveNick.onClickFunc = OnBtnGiveNickClick;
        _btnGiveIDHistory = UITools.findChild<QWButton>(this._transform, "GiveInfo/GiveID/BtnGiveIDHistory");
        _btnGiveIDHistory.onClickFunc = OnBtnGiveIDHistoryClick;
        _goBtnGiveIDHistoryOff = this._transform.Find("GiveInfo/GiveID/BtnGiveIDHistory/Off").gameObject;
        _goBtnGiveIDHistoryOn = this._transform.Find("GiveInfo/GiveID/BtnGiveIDHistory/On").gameObject;
        _goGiveIDHistoryList = this._transform.Find("GiveInfo/GiveID/GiveIDHistoryList").gameObject;
        _tableGiveIDHistoryList = UITools.findChild<UITable>(this._transform, "GiveInfo/GiveID/GiveIDHistoryList/Viewport/Content");
        _tableGiveIDHistoryList.SetItemPrefab("UIItem/GiveIDHistoryItem", "GiveIDHistoryItem");
        // The history list starts hidden, with the toggle button in its Off state.
        ShowGiveIDHistoryList(false);

        _txtValue = UITools.findChild<Text>(this._transform, "GiveInfo/Value/Value");
        _txtQuota = UITools.findChild<Text>(this._transform, "GiveInfo/Quota/Value");
        _txtGiveExplain = UITools.findChild<Text>(this._transform, "GiveInfo/GiveExplain");
        _btnGive = UITools.findChild<QWButton>(this._transform, "GiveInfo/BtnGive");
        _btnGive.onClickFunc = OnBtnGiveClick;

        _btnHelp = UITools.findChild<QWButton>(this._transform, "GiveInfo/BtnHelp");
        _btnHelp.onClickFunc = OnBtnHelpClick;

        _txtSelTorpedoName = UITools.findChild<Text>(this._transform, "GiveInfo/SelTorpedoInfo/Name");
        _txtSelTorpedoCount = UITools.findChild<Text>(this._transform, "GiveInfo/SelTorpedoInfo/Count");
        _imgSelTorpedoIcon = UITools.findChild<Image>(this._transform, "GiveInfo/SelTorpedoInfo/Icon");
        _txtTips = UITools.findChild<Text>(this._transform, "GiveInfo/Tips");
    }

    protected override void onStart()
    {
        base.onStart();

        List<BackpackItemInfoModel> torpedoModelList = DataModule<DataProps>.Instance.TorpedoList;
        _torpedoListPanel.SetTorpedoList(torpedoModelList);
        // With an empty list nothing is selected, so _selTorpedoInfo stays null and Add, Max and
        // SetGiveCount fall back early.
        if (torpedoModelList.Count > 0)
        {
            BackpackItemInfoModel propsInfo = torpedoModelList[0];
            // SetSelPropsInfo reads the detail model, so when it is missing it is fetched first
            // and the selection happens in the callback.
            if (!propsInfo.itemInfoDetailModel.IsNullOrDestroyed())
            {
                SetSelPropsInfo(propsInfo);
            }
            else
            {
                propsInfo.GetBackpackItemInfoDetailModel((o) => { SetSelPropsInfo(propsInfo); });
            }
        }

        // Registered here rather than in OnEnable, so OnDisable leaves it in place; the reply to
        // this request fills the quota text.
        Register(Event_UI.recvUserPresentInfoNotify, UserPresentInfoNotify);
        QWPacket.ReqUserPresentInfo request = new QWPacket.ReqUserPresentInfo();
        request.Request();
    }

    /// <summary>
    /// Each time the panel is shown, the count is reset to zero through SetSelPropsInfo (when an
    /// item is selected) and the recipient is cleared; OnDisable unregisters the same six handlers.
    /// </summary>
    void OnEnable()
    {
        SetSelPropsInfo(_selTorpedoInfo);
        ResetGiveUser();
        Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
        Register(Event_UI.recvPresentBarbetteCondNotify, PresentBarbetteCondNotify);
        Register(Event_UI.recvPresentBarbetteNotify, PresentBarbetteNotify);
        Register(Event_UI.recvUserInfoNotify, UserInfoNotify);
        Register(Event_UI.recvPresentBarbetteCheckNotify, PresentBarbetteCheckNotify);
        Register(Event_UI.recvSelectGiveIdNotify, SelectGiveIdNotify);
        // The reply arrives in PresentBarbetteCondNotify, which decides whether the give button is
        // enabled.
        MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentCondition();
        // Fills the shared DataProps text cache only when it is still empty, so the lookup runs at
        // most until it succeeds once.
        if (DataModule<DataProps>.Instance.GiveTorpedoDetailContent.IsNullOrEmpty())
        {
            int key = 180605003;
            LanguageManager.getValue(key, (str) => DataModule<DataProps>.Instance.GiveTorpedoDetailContent = (string)str);
        }
    }

    void OnDisable()
    {
        UnRegister(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
        UnRegister(Event_UI.recvPresentBarbetteCondNotify, PresentBarbetteCondNotify);
        UnRegister(Event_UI.recvPresentBarbetteNotify, PresentBarbetteNotify);
        UnRegister(Event_UI.recvUserInfoNotify, UserInfoNotify);
        UnRegister(Event_UI.recvPresentBarbetteCheckNotify, PresentBarbetteCheckNotify);
        UnRegister(Event_UI.recvSelectGiveIdNotify, SelectGiveIdNotify);
    }

    void OnBtnResetClick()
    {
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020006);
        ResetData();
    }

    /// <summary>
    /// Strips leading minus signs and zeros before parsing; e.g. "-0012" becomes "12", and with
    /// giveMinCount 5 it rounds to 10 with a toast. Input such as "0" trims to an empty string,
    /// parsing fails and the count becomes 0.
    /// </summary>
    void OnInputSubmit(object o)
    {
        string valueStr = _inputGiveNum.text.Trim();
        valueStr = valueStr.TrimStart('-');
        valueStr = valueStr.TrimStart('0');
        uint count = 0;
        if (!uint.TryParse(valueStr, out count) || count < 1)
        {
            _inputGiveNum.text = "0";
        }
        else
        {
            // Rounds down to a multiple of giveMinCount; SetGiveCount repeats this and also clamps
            // to the item count and 50000, then rewrites the field.
            if (_needTips && (count % _selTorpedoInfo.itemInfoDetailModel.giveMinCount) > 0)
            {
                count = (count / _selTorpedoInfo.itemInfoDetailModel.giveMinCount) * _selTorpedoInfo.itemInfoDetailModel.giveMinCount;
                TipsManager.Instance.CreateToast(string.Format(LanguageManager.getValueEx(10180084), _selTorpedoInfo.itemInfoDetailModel.giveMinCount));
            }
            _inputGiveNum.text = count.ToString();
        }
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020004);
        SetGiveCount(count);
    }

    /// <summary>
    /// Steps down by giveMinCount; a count of zero stays zero, and SetGiveCount then applies its
    /// clamps.
    /// </summary>
    void OnBtnSubClick()
    {
        uint count = 0;
        if (_giveCount > 0)
            count = _giveCount - _selTorpedoInfo.itemInfoDetailModel.giveMinCount;
        else
            count = _giveCount;  
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020002);
        SetGiveCount(count);
    }

    /// <summary>
    /// Example: itemNum 23, giveMinCount 5, _giveCount 20 gives 25, which is above 23, so it
    /// becomes 23 and then rounds down to 20 with a toast.
    /// </summary>
    void OnBtnAddClick()
    {
        if (_selTorpedoInfo == null) return;
        uint count = _giveCount + _selTorpedoInfo.itemInfoDetailModel.giveMinCount;
        if (count > _selTorpedoInfo.itemNum)
        {
            count = _selTorpedoInfo.itemNum;
            if (_needTips && (count % _selTorpedoInfo.itemInfoDetailModel.giveMinCount) > 0)
            {
                count = (count / _selTorpedoInfo.itemInfoDetailModel.giveMinCount) * _selTorpedoInfo.itemInfoDetailModel.giveMinCount;
                TipsManager.Instance.CreateToast(string.Format(LanguageManager.getValueEx(10180008), _selTorpedoInfo.itemInfoDetailModel.giveMinCount));
            }
        }
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020003);
        SetGiveCount(count);
    }

    /// <summary>
    /// Starts from the full item count and rounds down to a multiple of giveMinCount; SetGiveCount
    /// then caps the result, e.g. 60003 with minimum 10 becomes 60000 and then 50000.
    /// </summary>
    void OnBtnMaxClick()
    {
        if (_selTorpedoInfo == null) return;
        uint count = _selTorpedoInfo.itemNum;
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020005);
        if (_needTips)
        {
            if ((count % _selTorpedoInfo.itemInfoDetailModel.giveMinCount) > 0)
            {
                count = (count / _selTorpedoInfo.itemInfoDetailModel.giveMinCount) * _selTorpedoInfo.itemInfoDetailModel.giveMinCount;
            }
        }
        SetGiveCount(count);
    }

    /// <summary>
    /// Non-numeric or empty text clears the recipient; "0" trims to an empty string and fails to
    /// parse, so it clears too.
    /// </summary>
    void OnInputGiveUinSubmit(object o)
    {
        string valueStr = _inputGiveUin.text;
        valueStr = valueStr.TrimStart('-');
        valueStr = valueStr.TrimStart('0');
        uint uin;
        if (!uint.TryParse(valueStr, out uin))
        {
            ResetGiveUser();
        }
        else
        {
            SetGiveUin(uin);
        }
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020007);
    }

    /// <summary>
    /// For a uint, only 0 passes the "&lt;= 0" test. Entering the current recipient again sends no
    /// new lookup. Entering the player's own uin shows a toast and skips the request.
    /// </summary>
    void SetGiveUin(uint uin)
    {
        if (uin <= 0)
        {
            ResetGiveUser();
            return;
        }

        if (_giveUser != null && _giveUser.uin == uin)
        {
            return;
        }

        _inputGiveUin.text = uin.ToString();
        if (uin == DataModule<DataUser>.Instance.uin)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10180075));
            return;
        }

        // The reply is handled by UserInfoNotify, which sets or clears _giveUser.
        MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqUserInfo(uin);
    }

    void OnBtnHelpClick()
    {
        WindowManager.AddSubWindow<PointExplainWindow>(param: 1);
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020009);
    }

    /// <summary>
    /// Checks run in order: recipient set, count nonzero, count at least giveMinCount, then the
    /// mobile-binding gate. Only after all pass is the server check sent with the count and item
    /// id.
    /// </summary>
    void OnBtnGiveClick()
    {
        TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020010);
        if (_giveUser == null)
        {
            TipsManager.Instance.CreateToast(QWLib.LanguageManager.getValueEx(10180074));
            return;
        }
        if (_giveCount == 0)
        {
            TipsManager.Instance.CreateToast(QWLib.LanguageManager.getValueEx(10180010));
            return;
        }
        if (_giveCount < _selTorpedoInfo.itemInfoDetailModel.giveMinCount)
        {
            TipsManager.Instance.CreateToast(string.Format(LanguageManager.getValueEx(10180098), _selTorpedoInfo.itemInfoDetailModel.giveMinCount));
            return;
        }

        // When binding a mobile is still possible, a dialog is shown instead, and its OK button
        // opens the user info window in place of the current one.
        if (ManagerBase<AccountManger, IAccountManger>.Instance.CanBindMobile())
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, QWLib.LanguageManager.getValueEx(LanguageKeyDefine.Cancel));
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, QWLib.LanguageManager.getValueEx(LanguageKeyDefine.Confirm), OnBindMobile);
            MessageNotify.Instance.showNotify(QWLib.LanguageManager.getValueEx(10180099), string.Empty);
            return;
        }

        MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentPropsCheck(_giveCount, _selTorpedoInfo.itemId);
    }

    void OnBindMobile()
    {
        WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin);
    }

    /// <summary>
    /// Toggles based on current visibility and records the tracking event only when the list opens.
    /// </summary>
    void OnBtnGiveIDHistoryClick()
    {
        bool show = !_goGiveIDHistoryList.activeInHierarchy;
        ShowGiveIDHistoryList(show);
        if (show)
        {
            TrackEventManager.Instance.TrackEventTorpedo(TrackEventID.ID_9020008);
        }
    }

    void OnBtnGiveNickClick()
    {
        WindowManager.AddSubWindow<UserInfoPanel>(param: _giveUser);
    }

    /// <summary>
    /// The table is rebuilt from DataGiveIDHistory each time it opens, so a uin added after a
    /// passed check appears the next time.
    /// </summary>
    void ShowGiveIDHistoryList(bool show)
    {
        _goBtnGiveIDHistoryOn.SetActive(show);
        _goBtnGiveIDHistoryOff.SetActive(!show);
        _goGiveIDHistoryList.SetActive(show);
        if (show)
        {
            _tableGiveIDHistoryList.ShowTable(DataModule<DataGiveIDHistory>.Instance.GetUserInfoList().ToArray());
        }
    }

    /// <summary>
    /// Same detail-model check as in onStart: select directly or fetch first.
    /// </summary>
    void NotifyToggleSelectedChange(BackpackItemInfoModel propsInfo)
    {
        if (!propsInfo.itemInfoDetailModel.IsNullOrDestroyed())
        {
            SetSelPropsInfo(propsInfo);
        }
        else
        {
            propsInfo.GetBackpackItemInfoDetailModel((o) => { SetSelPropsInfo(propsInfo); });
        }
    }

    /// <summary>
    /// A null argument keeps the previous selection. Any new selection resets the count to zero,
    /// which also recomputes the value text.
    /// </summary>
    void SetSelPropsInfo(BackpackItemInfoModel propsInfo)
    {
        if (propsInfo == null) return;
        _selTorpedoInfo = propsInfo;

        _txtSelTorpedoName.text = _selTorpedoInfo.itemName;
        _txtSelTorpedoCount.text = _selTorpedoInfo.itemNum.ToString();
        ImageEx.setPic(_imgSelTorpedoIcon, "Atlas/Shop/Shop", _selTorpedoInfo.itemIcon);
        // This must be set before SetGiveCount runs below, because SetGiveCount reads _needTips
        // for rounding.
        _needTips = (_selTorpedoInfo.itemInfoDetailModel.giveMinCount > 1);
        _txtTips.gameObject.SetActive(_needTips);

        if (_needTips)
        {
            _txtTips.text = string.Format(LanguageManager.getValueEx(10180084), _selTorpedoInfo.itemInfoDetailModel.giveMinCount.ToString());
        }
        SetGiveCount(0);
    }

    void ResetData()
    {
        ResetGiveUser();
        SetGiveCount(0);
    }

    /// <summary>
    /// Also hides the nickname button and the history list, so there is no recipient left to
    /// confirm.
    /// </summary>
    void ResetGiveUser()
    {
        _giveUser = null;
        _inputGiveUin.text = string.Empty;
        _btnGiveNick.gameObject.SetActive(false);
        ShowGiveIDHistoryList(false);
    }

    /// <summary>
    /// param is the changed item id; only the count label is refreshed, and _giveCount is not
    /// clamped again here.
    /// </summary>
    void OnBackpackItemNumChangeNotify(int id, object param)
    {
        uint key = (uint)param;
        if (_selTorpedoInfo != null && key == _selTorpedoInfo.itemId)
        {
            _txtSelTorpedoCount.text = GlobalTool.formateMoney(_selTorpedoInfo.itemNum, GlobalTool.FormateMoneyType.TypeWestern);
        }
    }

    /// <summary>
    /// Each nonzero threshold opens giving by itself, and all zero means no restriction. Example:
    /// vip 3 and level 20 with a user at vip 1, level 25 opens through the level branch.
    /// </summary>
    void PresentBarbetteCondNotify(int id, object param)
    {
        PresentPropsCondition condition = (PresentPropsCondition)param;
        uint userVip = DataModule<DataUser>.Instance.vipLevel;
        long userLevel = DataModule<DataUser>.Instance.level;
        uint userTotalRecharge = DataModule<DataUser>.Instance.totalRechge;
        bool bOpen = false;

        if (condition.level == 0 && condition.vip == 0 && condition.totalRecharge == 0)
        {
            bOpen = true;
        }
        else if (condition.vip > 0 && userVip >= condition.vip)
        {
            bOpen = true;
        }
        else if (condition.level > 0 && userLevel >= condition.level)
        {
            bOpen = true;
        }
        else if (condition.totalRecharge > 0 && userTotalRecharge >= condition.totalRecharge)
        {
            bOpen = true;
        }

        // When closed, the explanation names the recharge condition first, then vip, then level.
        if (!bOpen)
        {
            if (condition.totalRecharge > 0)
            {
                _txtGiveExplain.text = string.Format(LanguageManager.getValueEx(10180079), condition.totalRecharge);
            }
            else if (condition.vip > 0)
            {
                _txtGiveExplain.text = string.Format(LanguageManager.getValueEx(10180080), condition.vip);
            }
            else if (condition.level > 0)
            {
                _txtGiveExplain.text = string.Format(LanguageManager.getValueEx(10180081), condition.level);
            }
        }
        else if (ManagerBase<AccountManger, IAccountManger>.Instance.CanBindMobile())
        {
            bOpen = false;
            _txtGiveExplain.text = LanguageManager.getValueEx(10180078);
        }

        // The button state and the explanation's visibility are always opposite.
        _btnGive.SetEnable(bOpen);
        _txtGiveExplain.gameObject.SetActive(!bOpen);
    }

    /// <summary>
    /// A null result or an empty nickname counts as "user not found": a toast is shown and the
    /// recipient is cleared.
    /// </summary>
    void UserInfoNotify(int id, object param)
    {
        _giveUser = (UserInfo)param;
        if (_giveUser == null || string.IsNullOrEmpty(_giveUser.nick))
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(3002));
            ResetGiveUser();
            return;
        }

        _btnGiveNick.Text.text = LanguageManager.getValueEx(10180068) + _giveUser.nick;
        _btnGiveNick.gameObject.SetActive(true);

    }

    /// <summary>
    /// A result of 0 builds the confirm model from the current state, adds the recipient to the
    /// give history and opens the confirm window.
    /// </summary>
    void PresentBarbetteCheckNotify(int id, object param)
    {

        PresentCheckInfo backinfo = (PresentCheckInfo)param;

        if (backinfo.result == 0)
        {
            TorpedoGiveConfirmPanelModel model = new TorpedoGiveConfirmPanelModel();
            model.giveNick = _giveUser.nick;
            model.giveUin = _giveUser.uin;
            model.itemId = _selTorpedoInfo.itemId;
            model.giveTorpedoCount = _giveCount;
            model.giveTorpedoValue = _value;
            model.givePropsIcon = _selTorpedoInfo.itemIcon;
            model.leftPresentPriceToday = _leftPresentPriceToday;
            DataModule<DataGiveIDHistory>.Instance.AddGiveUinItem(_giveUser.uin, _giveUser.nick);
            confirmPanel = WindowManager.AddSubWindow<TorpedoGiveConfirmWindow>(false, param: model);
            return;
        }

        // Any other result is used as a language key; when no text exists, a generic message that
        // embeds the code is shown. Code 10000042 text is formatted with backinfo.value.
        string txtTips = LanguageManager.getValueEx(backinfo.result);
        if (string.IsNullOrEmpty(txtTips))
        {
            txtTips = string.Format(LanguageManager.getValueEx(10180077), backinfo.result);
        }
        else if (backinfo.result == 10000042)
        {
            txtTips = string.Format(txtTips, backinfo.value);
        }

        TipsManager.Instance.CreateToast(txtTips);
    }

    /// <summary>
    /// On success, the quota is requested again, the recipient and count are reset, and the confirm
    /// window is closed.
    /// </summary>
    void PresentBarbetteNotify(int id, object param)
    {
        ResultInfo backinfo = (ResultInfo)param;
        if (backinfo.result == 0)
        {
            QWPacket.ReqUserPresentInfo request = new QWPacket.ReqUserPresentInfo();
            request.Request();
            TipsManager.Instance.CreateToast(QWLib.LanguageManager.getValueEx(10180100));
            ResetData();
            if (confirmPanel != null)
            {
                confirmPanel.Close();
            }
        }
        else
        {
            string txtTips = LanguageManager.getValueEx(backinfo.result);
            if (string.IsNullOrEmpty(txtTips))
            {
                txtTips = string.Format(LanguageManager.getValueEx(10180077), backinfo.result);
            }
            TipsManager.Instance.CreateToast(txtTips);
        }     
    }

    /// <summary>
    /// A null param leaves the stored quota and its label unchanged.
    /// </summary>
    void UserPresentInfoNotify(int id, object param)
    {
        if (param != null)
        {
            UserPresentInfo info = (UserPresentInfo)param;
            _leftPresentPriceToday = info.leftPresentPriceToday;
            _txtQuota.text = GlobalTool.formateMoney(info.leftPresentPriceToday, GlobalTool.FormateMoneyType.TypeWestern);
        }
    }

    /// <summary>
    /// Comes from picking an entry in the history list; the list closes and the uin goes through
    /// the usual lookup.
    /// </summary>
    void SelectGiveIdNotify(int nEvent, object param)
    {
        DataGiveIDHistory.UserInfo info = (DataGiveIDHistory.UserInfo)param;

        if (info != null)
        {
            ShowGiveIDHistoryList(false);
            SetGiveUin(info.giveUin);
        }
    }

    /// <summary>
    /// Clamp order: item count, then rounding down to a multiple of giveMinCount, then the 50000
    /// cap. Example: itemNum 120, minimum 50, request 130 gives 120, then 100.
    /// </summary>
    void SetGiveCount(uint count)
    {
        // Without a selection, the count and field are zeroed but SetValue is not called, so
        // _value and its label keep old values.
        if (_selTorpedoInfo == null)
        {
            _giveCount = 0;
            _inputGiveNum.text = "0";
            return;
        }
        if (_selTorpedoInfo.itemNum < count)
        {
            count = _selTorpedoInfo.itemNum;
        }
        if (_needTips)
        {
            if (count % _selTorpedoInfo.itemInfoDetailModel.giveMinCount > 0)
            {
                count = (count / _selTorpedoInfo.itemInfoDetailModel.giveMinCount) * _selTorpedoInfo.itemInfoDetailModel.giveMinCount;
            }
        }
        if (50000 < count)
        {
            count = 50000;
        }
        _giveCount = count;
        _inputGiveNum.text = _giveCount.ToString();
        SetValue(_giveCount);
    }

    /// <summary>
    /// The value uses uint arithmetic; e.g. 100 items at sellPrice 30 give 3000, shown in western
    /// money format.
    /// </summary>
    void SetValue(uint count)
    {
        _value = count * _selTorpedoInfo.itemInfoDetailModel.sellPrice;
        _txtValue.text = GlobalTool.formateMoney(_value, GlobalTool.FormateMoneyType.TypeWestern);
    }
    #endregion

}
