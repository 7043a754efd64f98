/*
 * Drives the hall's top bar: the player's name, level, VIP level, coin, diamond and lottery
 * counts, portrait, a hint arrow and an anti-addiction button. Awake finds child widgets by fixed
 * hierarchy paths, blanks the texts, shows or hides sections from DataSwitch flags and wires the
 * buttons. Start registers for account, coin, head and arrow events, then fills everything from
 * DataUser through UpdateUserInfo. Later changes arrive as events that refresh all or part of the
 * display, and each click on the anti-addiction button shows a notice for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using QWLib;
using QWData;

public class HallTopPanel : QWMonoBehaviour {
    Text _userName;
    Text _userLevel;
    GameObject _goUserLevel;
    Text _userVipLevel;
    Text _coinCount;
    Text _diamodCount;
    Text _lotteyCount;
    Image _portraitBg;
    GameObject _portraitBgVerify;

    GameObject _goDiamond;
    GameObject _golottey;
    GameObject _finger;

    QWButton _btnAntiAddiction;
    GameObject _goAntiAddictionNotice;
    Text _antiAddictionNotice;
    QWButton _btnGoldAdd;
    QWButton _btnVip;
    Slider _levelSlider;
    /// <summary>
    /// When true, the level text is the localized string with key 2040 followed by the level
    /// number; when false, it is the bare number.
    /// </summary>
    public bool IsLevelText = false;

    void Awake() {
        _portraitBg = UITools.findChild<Image>(_transform, "UserInfo/PortraitBG/Head/CustomHead");
        _userName = UITools.findChild<Text>(_transform, "UserInfo/UserName");
        _userLevel = UITools.findChild<Text>(_transform, "UserInfo/UserLevel/UserLevel");
        _userVipLevel = UITools.findChild<Text>(_transform, "UserInfo/Vip/VipLevel");
        _coinCount = UITools.findChild<Text>(_transform, "TopList/GoldCoin/Coin");
        _diamodCount = UITools.findChild<Text>(_transform, "TopList/Diamond/Diamond");
        _lotteyCount = UITools.findChild<Text>(_transform, "TopList/Lottery/Lottery");
        _levelSlider = UITools.findChild<Slider>(_transform, "UserInfo/UserLevel");
        _portraitBgVerify = _transform.FindChild("UserInfo/PortraitBG/Head/IsVerify").gameObject;
        _finger = _transform.Find("UserInfo/Arrow").gameObject;
        _goDiamond = _transform.Find("TopList/Diamond").gameObject;
        _golottey = _transform.Find("TopList/Lottery").gameObject;
        _goUserLevel = _transform.Find("UserInfo/UserLevel").gameObject;

        // Clears the texts so nothing from the prefab shows before Start fills them from DataUser.
        _userName.text = string.Empty;
        _userLevel.text = string.Empty;
        _userVipLevel.text = string.Empty;
        _coinCount.text = string.Empty;
        _diamodCount.text = string.Empty;
        _lotteyCount.text = string.Empty;

        // The switch flags are read only here, so a flag that changes later does not show or hide
        // these sections again.
        _goDiamond.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND));
        _golottey.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET));
        _goUserLevel.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.USER_LEVEL));

        QWButton.initButton(_transform, "UserInfo/PortraitBG", OnAccountClick);
        QWButton.initButton(_transform, "TopList/Diamond/btnAdd", OnAddDiamodClick, DataSwitch.Instance.SwitchFlag(SwitchDefine.DIAMOND_EXCHANGE));
        QWButton.initButton(_transform, "TopList/Lottery/btnAdd", OnAddLotteryClick, DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE));
        _btnVip = QWButton.initButton(_transform, "UserInfo/Vip", OnBtnVipClicked);
        _btnVip.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.VIP_BUTTON));
        _btnGoldAdd = QWButton.initButton(_transform, "TopList/GoldCoin/btnAdd", OnAddCoinClick);
        _btnGoldAdd.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.SHOP_BUTTON));

        _btnAntiAddiction = transform.Find("AntiAddiction").GetComponent<QWButton>();
        _goAntiAddictionNotice = transform.Find("AntiAddiction/Notice").gameObject;
        _antiAddictionNotice = _goAntiAddictionNotice.transform.FindChild("Text").GetComponent<Text>();
        // The notice starts hidden; only OnAntiAddictionBtnClicked shows it.
        _goAntiAddictionNotice.SetActive(false);
        _btnAntiAddiction.onClickFunc = OnAntiAddictionBtnClicked;
        // This event is registered in Awake, not Start, so a status change that arrives before
        // Start still updates the button.
        Register(Event_UI.OnRecvAntiAddictionStatusChange, OnRecvAntiAddictionStatusChange);
    }

    // Use this for initialization
    void Start() {
        Register(Event_Commen.recvCoinChange, onCoinChanged);
        Register(Event_Commen.recvUpdateAccountInfo, onAccountInfoChanged);
        Register(Event_Hall.recUserHead, onHeadChanged);
        Register(Event_Hall.recvFingerHide, onFingerHide);

        // Runs after the registrations, so any change after this initial fill reaches the panel
        // through one of those events.
        UpdateUserInfo();
    }

    void UpdateUserInfo() {

        _userName.text = DataUser.Instance.nick;
        // The arrow shows only when both conditions hold; onFingerHide clears the first, so later
        // refreshes keep it hidden.
        _finger.SetActive(AccountManger.Instance.isShowFinger && AccountManger.Instance.CanBindMobile());

        _coinCount.text = GlobalTool.formateMoney(DataUser.Instance.coin, GlobalTool.FormateMoneyType.TypeChinessForShort);
        _diamodCount.text = GlobalTool.formateMoney(DataUser.Instance.diamond, GlobalTool.FormateMoneyType.TypeChinessForShort);
        _lotteyCount.text = GlobalTool.formateMoney(DataUser.Instance.lottery, GlobalTool.FormateMoneyType.TypeChinessForShort);
        _userVipLevel.text = DataUser.Instance.vipLevel.ToString();

        // With level 12, false gives "12" and true gives the key-2040 string followed by "12".
        _userLevel.text = IsLevelText ? LanguageManager.getValueEx(2040) + DataUser.Instance.level : DataUser.Instance.level.ToString();
        _btnAntiAddiction.gameObject.SetActive(AntiAddictionManager.Instance.InAntiStatus);

        // The slider may be absent or destroyed; otherwise it shows the fraction of experience
        // reached, e.g. exp 30 of totalExp 120 gives 0.25.
        if (!Extension.IsNullOrDestroyed(_levelSlider))
            _levelSlider.value = (float)DataUser.Instance.exp / (float)DataUser.Instance.totalExp;
        setHeadImage();

    }

    void OnAccountClick() {
        WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin);

    }
    void onFingerHide(int id, object param) {
        AccountManger.Instance.isShowFinger = false;
        _finger.SetActive(false);
    }
    /// <summary>
    /// Refreshes coin and diamond only; the lottery count changes on screen only through the
    /// account-info event.
    /// </summary>
    void onCoinChanged(int nEvent, object param) {
        _coinCount.text = GlobalTool.formateMoney(DataUser.Instance.coin, GlobalTool.FormateMoneyType.TypeChinessForShort);
        _diamodCount.text = GlobalTool.formateMoney(DataUser.Instance.diamond, GlobalTool.FormateMoneyType.TypeChinessForShort);
    }
    void onHeadChanged(int nEvent, object param) {
        setHeadImage();
    }

    /// <summary>
    /// The verify mark is hidden on every portrait refresh before the picture is set.
    /// </summary>
    void setHeadImage() {

        _portraitBgVerify.SetActive(false);
        _portraitBg.SetHeadPic(DataUser.Instance.pic);
    }

    void onAccountInfoChanged(int nEvent, object param) {
        UpdateUserInfo();
    }

    void OnBtnVipClicked() {
        WindowManager.AddWindow<VipPrivilegesWindow>(CreateWinMode.CloseCurWin);
    }

    /// <summary>
    /// The three add buttons differ only in their tracking ID and the last AddWindow argument: 0
    /// for coin, 1 for diamond, 2 for lottery.
    /// </summary>
    void OnAddCoinClick() {
        TrackEventManager.Instance.TrackEventSimple(TrackEventID.ID_9010006);
        WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, 0);
    }

    void OnAddDiamodClick() {
        TrackEventManager.Instance.TrackEventSimple(TrackEventID.ID_9010007);
        WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, 1);
    }

    void OnAddLotteryClick() {
        TrackEventManager.Instance.TrackEventSimple(TrackEventID.ID_9010008);
        WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, 2);
    }

    /// <summary>
    /// Toggles only the button; an open notice keeps its text until its timer hides it.
    /// </summary>
    void OnRecvAntiAddictionStatusChange(int id, object go) {
        _btnAntiAddiction.gameObject.SetActive(AntiAddictionManager.Instance.InAntiStatus);
    }

    void OnAntiAddictionBtnClicked() {
        // Stopping the named coroutine first means repeated clicks restart the two-second timer
        // instead of letting an earlier one hide the new notice early.
        StopCoroutine("closeAntiAddictionNotice");
        // For any other status the notice text is left as it was.
        if (AntiAddictionManager.Instance.AntiAddictionStatus == AntiAddictionStatusType.HalfProfit) {
            _antiAddictionNotice.text = LanguageManager.getValueEx(10220004);
        }
        else if (AntiAddictionManager.Instance.AntiAddictionStatus == AntiAddictionStatusType.NullProfit) {
            _antiAddictionNotice.text = LanguageManager.getValueEx(10220005);
        }
        _goAntiAddictionNotice.SetActive(true);
        StartCoroutine("closeAntiAddictionNotice");
    }

    /// <summary>
    /// Started and stopped by name in OnAntiAddictionBtnClicked; waits two seconds, then hides the
    /// notice.
    /// </summary>
    IEnumerator closeAntiAddictionNotice() {
        yield return new WaitForSeconds(2f);
        _goAntiAddictionNotice.SetActive(false);
    }
}
