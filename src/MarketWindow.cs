/*
 * Binds the market window's currency readouts, shop tab toggles, lottery status area and quota
 * panel from the window hierarchy, showing or hiding the diamond and ticket parts by feature
 * switches. On start it fills the currency texts from the user data, turns on the tab named by the
 * window's data (gold when none is given), and asks the account manager for updated user info.
 * Account update events refresh the currency texts, and quota events fill or hide the quota layout
 * and help button. Turning the lottery tab on or off shows or hides the lottery status area, and
 * recharge exchange notifications open the order window.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class MarketWindow : WindowBase
{
    /// <summary>
    /// The numeric values matter, because onStart casts the window's data to this enum to pick the
    /// starting tab.
    /// </summary>
    public enum ShopType
    {
        Gold = 0,
        Diamond,
        Lottery,

    }

    #region properties
    private Toggle _goldToggle;
    private Toggle _diamondToggle;
    private Toggle _lotteryToggle;

    private QWText _goldText;
    private QWText _diamondText;
    private QWText _lotteryText;

    private GameObject _lotteryStatus;
    private QWButton _orderBtn;
    private QWButton _infoBtn;

    private GameObject _diamondPanel;
    private GameObject _lotteryPanel;

    private GameObject _diamondLayout;
    private GameObject _lotteryLayout;

    private QWText _totalQuota;
    private QWText _ownQuota;
    private QWText _freshTime;
    private QWButton _vipBtn;
    private QWText _vipLevel;
    private QWButton _helpBtn;

    private GameObject _quotaLayout;

    /// <summary>
    /// Stays Gold (0) unless the window data supplies another value in onStart.
    /// </summary>
    ShopType _defaultShopType;
    #endregion

    #region init

    protected override void OnInitView()
    {
        base.OnInitView();

        _lotteryStatus = _window.FindChildObj("LotteryStatus");
        // The status area and quota layout start hidden; the lottery toggle listener and quota
        // events show them later.
        _lotteryStatus.SetActive(false);

        _diamondPanel = _window.FindChildObj("Content/DiamondPanel");
        // Each exchange panel and its tab toggle share one switch (DIAMOND_EXCHANGE or
        // TICKET_EXCHANGE), while the top money displays use the separate DIAMOND and TICKET
        // switches, so a currency can show while its exchange tab is hidden.
        _diamondPanel.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND_EXCHANGE));

        _lotteryPanel = _window.FindChildObj("Content/LotteryPanel");
        _lotteryPanel.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE));

        _quotaLayout = _window.FindChildObj("LotteryStatus/QuotaLayout");
        _quotaLayout.SetActive(false);
        _diamondToggle = _window.FindChild<Toggle>("ToggleGroup/ToggDiamond");
        _diamondToggle.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND_EXCHANGE)); 
        _lotteryToggle = _window.FindChild<Toggle>("ToggleGroup/ToggLottery");
        _lotteryToggle.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE));


        _goldToggle = _window.FindChild<Toggle>("ToggleGroup/ToggCoin");


        _goldText = _window.FindChild<QWText>("Top/Money/Gold/Num");
        _diamondText = _window.FindChild<QWText>("Top/Money/Diamond/Num");
        _diamondLayout = _window.FindChildObj("Top/Money/Diamond");
        _diamondLayout.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND));
        
        _lotteryText = _window.FindChild<QWText>("Top/Money/Lottery/Num");
        _lotteryLayout = _window.FindChildObj("Top/Money/Lottery");
        _lotteryLayout.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET));

        _orderBtn  = QWButton.initButton(_window, "LotteryStatus/LotteryGroup/BtnOrder", OnOrderBtnClick);
        _freshTime  = _window.FindChild<QWText>("LotteryStatus/QuotaLayout/AccountTime/Time");
        _totalQuota = _window.FindChild<QWText>("LotteryStatus/QuotaLayout/Usable/Number/Num");
        // Quota and VIP texts start empty, so nothing shows before the first quota event or
        // currency update fills them.
        _totalQuota.text = string.Empty;
        _ownQuota = _window.FindChild<QWText>("LotteryStatus/QuotaLayout/Usable/Number/Add");
        _ownQuota.text = string.Empty;
        _infoBtn  = QWButton.initButton(_window, "LotteryStatus/LotteryGroup/BtnInformation", OnInfoBtnClick);
        _vipBtn = QWButton.initButton(_window, "Top/Vip/", OnVipBtnClick);
        _vipLevel = _window.FindChild<QWText>("Top/Vip/VipLevel");
        _vipLevel.text = string.Empty;

        _helpBtn = QWButton.initButton(_window, "BtnHelp", OnHelpBtnClick);
        // Stays hidden until a quota event arrives with at least one quota other than -1.
        _helpBtn.gameObject.SetActive(false);
    }

    private void OnHelpBtnClick()
    {
        WindowManager.AddWindow<MarketHelpWindow>();
    }

    private void OnVipBtnClick()
    {
        WindowManager.AddWindow<VipPrivilegesWindow>();
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Commen.recvUpdateAccountInfo, recvUpdateAccountInfo);
        Register(Event_UI.recvExchangeRechargeNotify, ExchangeRechargeNotify);
        Register(Event_Market.ShopUserQuota, OnShopUserQuota);
        // The toggle's new state is passed straight to SetLotteryStatus, so the status area
        // follows the lottery tab both on and off.
        _lotteryToggle.onValueChanged.AddListener(SetLotteryStatus);
    }

    #endregion

    #region UI

    void OnShopUserQuota(int nEvent, object param)
    {
        // The event parameter must be a ShopQuotaInfo for this cast to succeed.
        ShopQuotaInfo info = (ShopQuotaInfo)param;
        _freshTime.text = info.RefreshTime;

        // -1 marks a quota with no number; when both are -1 the layout and help button are hidden,
        // though the refresh time is still written first.
        if (info.OwnQuota == -1 && info.TotalQuota == -1)
        {
            _quotaLayout.SetActive(false);
            _helpBtn.gameObject.SetActive(false);
            return;
        }

        _quotaLayout.SetActive(true);
        _helpBtn.gameObject.SetActive(true);

        // An own quota of 5 shows "(+5)"; -1 puts the localized text inside the same brackets
        // instead.
        if (info.OwnQuota == -1)
        {
            _ownQuota.text = "(+" + LanguageManager.getValueEx(10150013) + ")";
        }
        else
        {
            _ownQuota.text = "(+" + info.OwnQuota + ")";
        }

        if (info.TotalQuota == -1)
        {
            _totalQuota.text = LanguageManager.getValueEx(10150013); ;
        }
        else
        {
            // A total of 1200 shows "1200"; -1 shows the same localized text used for the own
            // quota.
            _totalQuota.text = info.TotalQuota.ToString() + string.Empty;
        }
    }

    void onCurrencyUpdate()
    {
        // Reads the current values from DataUser each call, so the texts match whatever the user
        // data holds at onStart or at an account update.
        _goldText.text = DataUser.Instance.coin.ToString() + string.Empty;

        _diamondText.text = DataUser.Instance.diamond.ToString() + string.Empty;
        
        _lotteryText.text = DataUser.Instance.lottery.ToString() + string.Empty;

        _vipLevel.text = DataUser.Instance.vipLevel.ToString();

    }

    void recvUpdateAccountInfo(int nEvent, object param)
    {
        onCurrencyUpdate();
    }

    void onAccountInfoChanged(int nEvent, object param)
    {
    }

    protected override void onShow()
    {
        base.onShow();
    }
    
    protected override void onStart()
    {
        base.onStart();
        onCurrencyUpdate();
        // With no data the previous _defaultShopType is kept; a value outside the enum falls to
        // the default branch and selects gold.
        if (data != null)
        {
            _defaultShopType = (ShopType)data;
        }
        switch (_defaultShopType)
        {
            case ShopType.Gold:
                // Setting isOn raises the toggle's onValueChanged when the value changes, so
                // choosing the lottery tab also shows the status area through SetLotteryStatus
                // once its listener is registered.
                _goldToggle.isOn = true;
                break;
            case ShopType.Diamond:
                _diamondToggle.isOn = true;
                break;
            case ShopType.Lottery:
                _lotteryToggle.isOn = true;
                break;
            default:
                _goldToggle.isOn = true;
                break;
        }
        ManagerBase<AccountManger, IAccountManger>.Instance.ReqUpdateUserInfo();
    }

    #endregion


    #region ----------- only for the lottery house

    void OnInfoBtnClick()
    {
        // When CanBindMobile is true the phone binding window opens, otherwise the personal
        // information window opens.
        if (ManagerBase<AccountManger, IAccountManger>.Instance.CanBindMobile())
            WindowManager.AddWindow<BindPhoneWindow>();
        else
            WindowManager.AddWindow<PersonalInformationWindow>();
    }

    void OnOrderBtnClick()
    {
        WindowManager.AddWindow<MarketOrderWindow>();
    }

    void SetLotteryStatus(bool value)
    {
        _lotteryStatus.SetActive(value);
    }
    #endregion

    void ExchangeRechargeNotify(int nEvent, object param)
    {
        // A recharge exchange notification takes the same path as the order button and opens the
        // order window.
        OnOrderBtnClick();
    }

}
