/*
 * Drives the running client through hall features against the in-process game server stub. Each
 * test enters the hall, taps UI children by path and polls conditions with Game.Wait. It then
 * compares the shown text, slider values and toggles with the stub's State or with the client's
 * data singletons. Open and Close are the shared entry and exit for windows, and CloseMessage
 * answers the message box that some actions raise. Tests that change the sound volumes, the
 * joystick side or the ad switch put them back before they return.
 */
using System.Linq;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Hall jobs 24-30, 56, 57: VIP, settings, help, notices, ad, mail, rank, broadcasts, red dots and level.</summary>
public class HallMiscTests
{
    /// <summary>
    /// The hall's button list, looked up on each use, so a hall reloaded by an earlier test is
    /// found afresh.
    /// </summary>
    static HallButtonList Buttons => Game.Find<HallButtonList>();

    /// <summary>
    /// The stub server's account for the uin the client is logged in with. Server-side values such
    /// as coins, VIP and mails are read from here.
    /// </summary>
    static Account Me => Game.Server.State.Find(DataUser.Instance.uin);

    /// <summary>
    /// Taps the named hall button and then waits, with a timeout argument of 10, until a window of
    /// type T exists and is active. It returns that window. A failed wait fails the test with the
    /// window's type name.
    /// </summary>
    static T Open<T>(string button) where T : WindowBase
    {
        Game.Tap(Buttons, button);
        // Both conditions are needed because a window can be found before it is activated.
        Assert.True(Game.Wait(() => Game.Find<T>() != null && Game.Active(Game.Find<T>(), null), 10), typeof(T).Name + " opened");
        return Game.Find<T>();
    }

    /// <summary>
    /// Closes a window through its btnClose child. Unity's overloaded == makes a destroyed object
    /// compare equal to null, so the wait ends once the window is destroyed.
    /// </summary>
    static void Close(WindowBase w)
    {
        Game.Tap(w, "btnClose");
        // GetType still works after destruction because the managed object remains; only the Unity
        // side is gone.
        Assert.True(Game.Wait(() => w == null, 5), w.GetType().Name + " closed");
    }

    /// <summary>
    /// The VIP window is opened from the top panel's user info rather than from the hall button
    /// list, so Open is not used here.
    /// </summary>
    [Fact]
    public void VipButtonShowsOwnLevelAndPrivilegePageFromLevelOne()
    {
        Game.ToHall();
        Game.Tap(Game.Find<HallTopPanel>(), "UserInfo/Vip");
        Assert.True(Game.Wait(() => Game.Find<VipPrivilegesWindow>() != null, 5));
        VipPrivilegesWindow w = Game.Find<VipPrivilegesWindow>();
        // The header shows the account's own VIP level, while the browsing page below starts at
        // level 1.
        Assert.Equal(Me.Vip.ToString(), Game.Child<Text>(w, "window/Vip/VipLevel").text);
        // The label joins two language strings around the literal level number 1.
        Assert.Equal(LanguageManager.getValueEx(2041) + 1 + LanguageManager.getValueEx(10110004), Game.Child<QWText>(w, "window/VipInfo/VipLevel").text);
        // Browsing starts at level 1, so there is no page before it.
        Assert.False(Game.Active(w, "window/VipInfo/BtnPre"));
        // The VIP table's level 1: its privileges, and the progress towards it.
        Assert.Equal(LanguageManager.getValueEx(10110101), Game.Child<QWText>(w, "window/VipInfo/Scroll View/Viewport/Content/QWText").text);
        // The slider's value is the account's total recharge divided by 6, computed in float, so
        // an account with no recharge expects 0.
        Assert.True(Game.Active(w, "window/VipExp"), "progress shown");
        Assert.Equal(Me.TotalRecharge / 6f, Game.Child<Slider>(w, "window/Slider").value);

        // Recharge leaves for the charge flow (the novice offer, the daily package or the shop).
        Game.Tap(w, "window/BtnRecharge");
        // Recharge is expected to destroy the VIP window and put up some other WindowBase. The
        // next line then checks which of the accepted charge windows it is.
        Assert.True(Game.Wait(() => w == null && Game.Find<WindowBase>() != null, 5), "charge window instead");
        WindowBase charge = Game.Find<WindowBase>();
        Assert.Contains(charge.GetType().Name, new[] { "FirstRechargeWindow", "DailyPackageWindow", "MarketWindow" });
        Close(charge);
    }

    /// <summary>
    /// The old volumes are recorded first and set back at the end, so the test leaves the player's
    /// sound settings as it found them.
    /// </summary>
    [Fact]
    public void SettingsVolumeAndMuteAreKeptWhenTheWindowOpensAgain()
    {
        Game.ToHall();
        SettingWindow w = Open<SettingWindow>("btnSetting");
        Slider bgm = Game.Child<Slider>(w, "BgmVolume/Slider");
        Slider effects = Game.Child<Slider>(w, "EffectsVolume/Slider");
        Toggle mute = Game.Child<Toggle>(w, "MuteToggle");
        float oldBgm = SoundManager.Instance.backVolume, oldEffects = SoundManager.Instance.effectVolume;
        // The slider starts at the SoundManager's current background volume.
        Assert.Equal(oldBgm, bgm.value);

        bgm.value = 0.3f;
        effects.value = 0.6f;
        mute.isOn = true;
        // The slider change reaches SoundManager at once, before the window is closed.
        Assert.Equal(0.3f, SoundManager.Instance.backVolume);
        Assert.True(SoundManager.Instance.isMute);
        // Muted: both sliders are locked.
        Assert.False(bgm.interactable);
        Assert.False(effects.interactable);
        Assert.True(Game.Active(w, "MuteToggle/MuteOn"));
        Close(w);

        // Reopening shows whether the window rebuilds its controls from the stored settings rather
        // than keeping its old state.
        w = Open<SettingWindow>("btnSetting");
        Assert.Equal(0.3f, Game.Child<Slider>(w, "BgmVolume/Slider").value);
        Assert.Equal(0.6f, Game.Child<Slider>(w, "EffectsVolume/Slider").value);
        Assert.True(Game.Child<Toggle>(w, "MuteToggle").isOn);
        // The values are also persisted in PlayerPrefs, with mute stored as the integer 1.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("backVolume"));
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));

        // Unmuting makes the slider interactive again, which is needed before the old volumes can
        // be set back through the sliders.
        Game.Child<Toggle>(w, "MuteToggle").isOn = false;
        Assert.True(Game.Child<Slider>(w, "BgmVolume/Slider").interactable);
        Game.Child<Slider>(w, "BgmVolume/Slider").value = oldBgm;
        Game.Child<Slider>(w, "EffectsVolume/Slider").value = oldEffects;
        Close(w);
        // The mute flag is checked after closing, so the unmute has been kept.
        Assert.False(SoundManager.Instance.isMute);
    }

    /// <summary>The joystick panel of the settings: confirm keeps the chosen side, cancel drops the change. (The joystick
    /// itself is shown only in the game scene; here the choice is only stored.)</summary>
    [Fact]
    public void SettingsJoystickSideIsKeptOnConfirmOnly()
    {
        Game.ToHall();
        // The joystick side in force before the test, set back at the end.
        JoyStickType before = SettingManager.Instance.GetCurInputType;
        SettingWindow w = Open<SettingWindow>("btnSetting");
        // The panel is looked up only after two frames, giving the settings window time to build
        // it.
        Game.Frames(2);
        JoyStickSettingPanel panel = Game.Find<JoyStickSettingPanel>();
        // Off first (the check box turns a chosen side off), then on: the left side, then the slider to the right.
        if (Game.Active(panel, "CheckBox/Tick"))
            Game.Tap(panel, "CheckBox");
        Assert.False(Game.Active(panel, "Slider"));
        Game.Tap(panel, "CheckBox");
        Assert.True(Game.Active(panel, "CheckBox/Tick"));
        // A newly ticked check box starts with the slider at 0, the left side. Setting 1 selects
        // the right side.
        Assert.Equal(0f, Game.Child<Slider>(panel, "Slider").value);
        Game.Child<Slider>(panel, "Slider").value = 1;
        Game.Tap(panel, "BtnConfirm");
        Assert.True(Game.Wait(() => w == null, 5), "settings closed");
        Assert.Equal(JoyStickType.Right, SettingManager.Instance.GetCurInputType);
        // The choice is persisted in PlayerPrefs as the enum's integer value.
        Assert.Equal((int)JoyStickType.Right, PlayerPrefs.GetInt("joyStickFlag"));

        // Opened again it shows the right side; turned off and cancelled, the right side stays.
        w = Open<SettingWindow>("btnSetting");
        Game.Frames(2);
        panel = Game.Find<JoyStickSettingPanel>();
        Assert.True(Game.Active(panel, "Slider"));
        Assert.Equal(1f, Game.Child<Slider>(panel, "Slider").value);
        Game.Tap(panel, "CheckBox");
        Assert.False(Game.Active(panel, "Slider"));
        Game.Tap(panel, "BtnCancel");
        Assert.True(Game.Wait(() => w == null, 5), "settings closed");
        Assert.Equal(JoyStickType.Right, SettingManager.Instance.GetCurInputType);
        // SetInputType puts back the side recorded before the test.
        SettingManager.Instance.SetInputType(before);
    }

    [Fact]
    public void HelpShowsOnlyThePagesOfSwitchedOnFeatures()
    {
        Game.ToHall();
        HelpWindow w = Open<HelpWindow>("btnHelp");
        const string content = "window/Scroll View/Viewport/Content/";
        // Each help page's visibility must match the server switch of its feature.
        Assert.Equal(Game.Server.State.Switch(2604), Game.Active(w, content + "PirateBoat"));
        Assert.Equal(Game.Server.State.Switch(2603), Game.Active(w, content + "chest1"));
        Assert.Equal(Game.Server.State.Switch(2601), Game.Active(w, content + "Guessing"));
        // These two asserts also pin the stub's defaults: the first of these switches is on and
        // the last is off.
        Assert.True(Game.Active(w, content + "PirateBoat"));
        Assert.False(Game.Active(w, content + "Guessing"));
        Close(w);
    }

    [Fact]
    public void GeneralHelpShowsTheTextItIsOpenedWith_OpenedAsTheActivityWindowsDo()
    {
        Game.ToHall();
        // Its openers are the help buttons of activity windows (turntable, lucky draw, gold calling, drift bottle).
        WindowManager.AddWindow<GeneralHelpWindow>(CreateWinMode.KeepCurWin, true, true, 10530005);
        // This wait checks only that the window exists; the text is read after two more frames,
        // once the window has filled it.
        Assert.True(Game.Wait(() => Game.Find<GeneralHelpWindow>() != null, 5));
        GeneralHelpWindow w = Game.Find<GeneralHelpWindow>();
        Game.Frames(2);
        Assert.Equal(LanguageManager.getValueEx(10530005), Game.Child<QWText>(w, "window/TextView/Viewport/Content/QWText1").text);
        Close(w);
    }

    [Fact]
    public void ServerTextIsFetchedAndShown_PrizePoolHelpOpenedAsItsWindowDoes()
    {
        Game.ToHall();
        // The server text is planted under State.Lock, as other writes to the stub state in these
        // tests are done.
        lock (Game.Server.State.Lock) Game.Server.State.ServerStrings[191203007] = "Prize pool rules from the server";
        // Emptying the cached help text makes the first opening fetch it from the server. The
        // second opening then proves that the cache is used.
        DataModule<DataPrizePoolWar>.Instance.helpContent = "";
        WindowManager.AddWindow<PrizePoolWarHelpWindow>(CreateWinMode.KeepCurWin, true, true);
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarHelpWindow>() != null, 5));
        PrizePoolWarHelpWindow w = Game.Find<PrizePoolWarHelpWindow>();
        // The fetch is asynchronous, so the test polls the text rather than reading it once.
        Assert.True(Game.Wait(() => Game.Child<QWText>(w, "window/TableList/Viewport/Content/Text").text == "Prize pool rules from the server", 5), "server text shown");
        // The fetched text is also stored in the DataPrizePoolWar module, which the second opening
        // relies on.
        Assert.Equal("Prize pool rules from the server", DataModule<DataPrizePoolWar>.Instance.helpContent);
        Close(w);
        // opened again, it shows the cached text
        WindowManager.AddWindow<PrizePoolWarHelpWindow>(CreateWinMode.KeepCurWin, true, true);
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarHelpWindow>() != null, 5));
        w = Game.Find<PrizePoolWarHelpWindow>();
        Game.Frames(2);
        Assert.Equal("Prize pool rules from the server", Game.Child<QWText>(w, "window/TableList/Viewport/Content/Text").text);
        Close(w);
    }

    [Fact]
    public void NoticeButtonListsTheServersNotices()
    {
        Game.ToHall();
        NoticeWindow w = Open<NoticeWindow>("btnNotice");
        // Highest level first, then the newest: the fourth row is the oldest of level 0, shown once the list scrolls.
        Notice first = Game.Server.State.Notices[0], fourth = Game.Server.State.Notices.Last();
        // Rows are built after the notices arrive, so the test waits for row 0.
        Assert.True(Game.Wait(() => Row(w, 0) != null, 5), "a notice row");
        Assert.Equal(first.Title, Game.Child<Text>(Row(w, 0), "Head/title").text);
        Assert.Equal(first.Time, Game.Child<Text>(Row(w, 0), "Head/time").text);
        Assert.Equal(first.Note, Game.Child<Text>(Row(w, 0), "content").text);
        Game.Frames(2);
        // Before scrolling, the table has not built a cell for row 3, so Row returns null.
        Assert.Null(Row(w, 3));

        // DragUntil drags the table's ScrollRect until the predicate holds, and reports whether it
        // ever did.
        Assert.True(Game.DragUntil(Game.Child<ScrollRect>(w, "window/TableView"), () => Row(w, 3) != null), "fourth notice shown");
        Assert.Equal(fourth.Title, Game.Child<Text>(Row(w, 3), "Head/title").text);
        Assert.Equal(fourth.Note, Game.Child<Text>(Row(w, 3), "content").text);
        Close(w);
    }

    /// <summary>The notice cell shown at row, null while that row is out of the view.</summary>
    static NoticeItemCell Row(NoticeWindow w, int row) =>
        w.GetComponentsInChildren<NoticeItemCell>().FirstOrDefault(c => c.name.StartsWith("NoticeItemCellInstance") && c.rowNumber == row);

    /// <summary>
    /// Switches the ad on and logs in again through change account and the guest button. It then
    /// checks that the ad pops up and that its tap opens the jump target.
    /// </summary>
    [Fact]
    public void AdPopsUpOnEnteringTheHallWhenSwitchedOnAndItsTapJumps()
    {
        Game.ToHall();
        // The ad came with the update check; the switch is read at login, so the player logs in again.
        lock (Game.Server.State.Lock) Game.Server.State.Switches[1503001] = 1;
        // PushSwitches sends the changed switch table to the client.
        Game.Server.PushSwitches();
        // Login type 0 (the Java side's default): change account leads to the LOGIN scene.
        MonoManagerBase<ClientManager, IClientManager>.Instance.clientWriter.loginType = 0;
        // Without the SDK account flag, change account goes to the plain login scene rather than
        // through the SDK.
        MonoManagerBase<ClientManager, IClientManager>.Instance.clientWriter.isUseSdkAccount = false;
        // The try/finally turns the ad switch off even if a wait fails, so later logins in other
        // tests do not see the ad.
        try
        {
            Game.Tap(Game.Find<HallTopPanel>(), "UserInfo/PortraitBG");
            Assert.True(Game.Wait(() => Game.Find<UserBindPanel>() != null, 5), "user info window");
            Game.Frames(3);
            Game.Tap(Game.Find<UserBindPanel>(), "btnLoginOut");
            // MessageNotify is a single shared instance that stays in the scene, so its "window"
            // child is checked for visibility.
            MessageNotify notify = (MessageNotify)MessageNotify.Instance;
            Assert.True(Game.Wait(() => Game.Active(notify, "window/Icon/btnOK"), 5), "change account asks");
            Game.Tap(notify, "window/Icon/btnOK");
            Assert.True(Game.Wait(() => Game.Find<LoginPanel>() != null, 10), "LOGIN scene, not " + Game.Scene);
            Game.Tap(Game.Find<LoginPanel>(), "LoginPanel/btnGuest");
            // This waits up to 20 for the hall scene, a found AdNotifyWindow and that window being
            // active.
            Assert.True(Game.Wait(() => Game.Scene == "HALL" && Game.Find<AdNotifyWindow>() != null && Game.Active(Game.Find<AdNotifyWindow>(), null), 20), "ad shown in the hall");
        }
        finally
        {
            lock (Game.Server.State.Lock) Game.Server.State.Switches[1503001] = 0;
            Game.Server.PushSwitches();
        }
        // The image address the client keeps for the ad must match the stub's AdUrl.
        Assert.Equal(Game.Server.State.AdUrl, DataAdNotify.Instance.bgUrl);

        // The ad's jump (200, "HelpWindow") opens the help in its place; the rest of the start-up queue is dropped.
        Game.Tap(Game.Find<AdNotifyWindow>(), "window/Image");
        Assert.True(Game.Wait(() => Game.Find<HelpWindow>() != null && Game.Find<AdNotifyWindow>() == null, 5), "help opened by the ad");
        Close(Game.Find<HelpWindow>());
        Game.Frames(5);
        // After the help window closes, no message box and no other WindowBase may follow, which
        // shows the queued start-up windows were dropped.
        Assert.False(Game.Active((MessageNotify)MessageNotify.Instance, "window"));
        Assert.Null(Game.Find<WindowBase>());
    }

    [Fact]
    public void MailRewardIsTakenAndAddsTheCoins()
    {
        Game.ToHall();
        Account me = Me;
        // The mail carries 500 in the first reward slot, which this test expects to arrive as
        // coins.
        Mail mail = Game.Server.State.AddMail(me, "System", "Gift", "Some coins for you.", 500, 0, 0);
        uint coinsBefore = me.Coin;
        MailWindow2 w = Open<MailWindow2>("btnMail");
        // Rows are filled after the mail list arrives, so the test waits for a title with text.
        Assert.True(Game.Wait(() => Game.Find<MailItemPanel>() != null && Game.Child<QWText>(Game.Find<MailItemPanel>(), "MailTitle").text.Length > 0, 5), "mail rows");
        MailItemPanel row = w.GetComponentsInChildren<MailItemPanel>().First(r => Game.Child<QWText>(r, "MailTitle").text == "Gift");
        Assert.Equal("System", Game.Child<QWText>(row, "senderLabel").text);
        // The mail's send time starts with its digits as YYYYMMDD. The label's first 10 characters
        // are expected to be YYYY.MM.DD.
        Assert.Equal(mail.SendTime.Substring(0, 4) + "." + mail.SendTime.Substring(4, 2) + "." + mail.SendTime.Substring(6, 2), Game.Child<QWText>(row, "TimeLabel").text.Substring(0, 10));

        Game.Tap(row, "bg");
        // Tapping a row's bg opens the mail's info panel inside the mail window.
        Assert.True(Game.Wait(() => MailInfo(w) != null, 5), "mail read");
        Component info = MailInfo(w);
        Assert.True(Game.Active(info, "Window"));
        // EndsWith is used because the label may put something before the mail's content.
        Assert.EndsWith(mail.Content, Game.Child<QWText>(info, "Window/MailInfoLabel").text);
        Assert.Equal("500", Game.Child<QWText>(info, "Window/NormalReward/NormalReward0/QWText").text);

        Game.Tap(info, "Window/BtnSure");
        // Both the server account and the client's DataUser must show the new total before the
        // test goes on.
        Assert.True(Game.Wait(() => me.Coin == coinsBefore + 500 && DataUser.Instance.coin == me.Coin, 5), "coins added");
        Assert.True(mail.Received);
        // The hall's gold label uses the same short money format as GlobalTool, so the expected
        // text is built with it.
        Assert.Equal(GlobalTool.formateMoney(me.Coin, GlobalTool.FormateMoneyType.TypeChinessForShort),
            Game.Child<Text>(Game.Find<HallTopPanel>(), "TopList/GoldCoin/Coin").text);
        // A taken mail is expected to leave the client's mail list.
        Assert.True(Game.Wait(() => DataMail.Instance.GetMailList().All(m => m.mailId != mail.Id), 5), "taken mail leaves the list");
        // Taking the reward raises a message box, which is checked against its language text and
        // confirmed.
        CloseMessage(2058);
        Close(w);
    }

    [Fact]
    public void MailRewardAlreadyTakenElsewhereIsRefused()
    {
        Game.ToHall();
        Mail mail = Game.Server.State.AddMail(Me, "System", "Once", "Only once.", 100, 0, 0);
        MailWindow2 w = Open<MailWindow2>("btnMail");
        Assert.True(Game.Wait(() => w.GetComponentsInChildren<MailItemPanel>().Any(r => Game.Child<QWText>(r, "MailTitle").text == "Once"), 5), "mail row");
        Game.Tap(w.GetComponentsInChildren<MailItemPanel>().First(r => Game.Child<QWText>(r, "MailTitle").text == "Once"), "bg");
        Assert.True(Game.Wait(() => MailInfo(w) != null, 5), "mail read");
        // Taken meanwhile on another device.
        mail.Received = true;
        uint coins = Me.Coin;
        Game.Tap(MailInfo(w), "Window/BtnSure");
        CloseMessage(2139);
        // The coins are unchanged, so the refusal took nothing.
        Assert.Equal(coins, Me.Coin);
        Close(w);
    }

    [Fact]
    public void MailListPagesForwardAndBack()
    {
        Game.ToHall();
        // Eleven mails are added so the list is longer than one page of 10.
        for (int i = 0; i < 11; i++)
            Game.Server.State.AddMail(Me, "System", "Page note " + i, "Note " + i, 0, 0, 0);
        // The count matches the mails the list shows: every mail not yet received, plus type 0
        // mails even when received.
        int listed = Me.Mails.Count(m => !m.Received || m.Type == 0);
        // The page count is rounded up: for example, 11 listed mails give (11 + 9) / 10 = 2 pages.
        string pages = ((listed + 9) / 10).ToString();
        MailWindow2 w = Open<MailWindow2>("btnMail");
        Assert.True(Game.Wait(() => Game.Child<QWText>(w, "window/Page/TxtPage").text == "1/" + pages, 5), "page 1");
        Assert.True(Game.Active(w, "window/Page"));
        // Page 1 holds the newest mails, so the last one added, "Page note 10", is on it.
        Assert.True(Game.Wait(() => w.GetComponentsInChildren<MailItemPanel>().Any(r => Game.Child<QWText>(r, "MailTitle").text == "Page note 10"), 5), "newest first");

        Game.Tap(w, "window/Page/BtnNext");
        Assert.True(Game.Wait(() => Game.Child<QWText>(w, "window/Page/TxtPage").text == "2/" + pages, 5), "page 2");
        // DataMail's CurrentPage counts from 0, so the second page is stored as 1.
        Assert.Equal(1u, DataMail.Instance.CurrentPage);
        Game.Tap(w, "window/Page/BtnPrev");
        Assert.True(Game.Wait(() => Game.Child<QWText>(w, "window/Page/TxtPage").text == "1/" + pages, 5), "back to page 1");
        Close(w);
    }

    [Fact]
    public void RankListsThePlayersByCoinsWithMyPlace()
    {
        Game.ToHall();
        RankV2Window w = Open<RankV2Window>("btnRank");
        Assert.True(Game.Wait(() => Game.Find<RankV2Item>() != null && Game.Child<QWText>(Game.Find<RankV2Item>(), "Name").text.Length > 0, 5), "rank rows");
        // The expected order is by coins, highest first, with ties broken by the lower uin.
        var all = Game.Server.State.Accounts.Values.OrderByDescending(a => a.Coin).ThenBy(a => a.Uin).ToList();
        // IndexOf is zero-based, so 1 is added to get the shown place.
        int myPlace = all.IndexOf(Me) + 1;
        Assert.Equal(myPlace.ToString(), Game.Child<QWText>(w, "window/MyRank/RankTitle").text);
        // The "my active" figure in this rank is the account's coin count.
        Assert.Equal(Me.Coin.ToString(), Game.Child<QWText>(w, "window/MyActive/ActiveTitle").text);
        RankV2Item first = w.GetComponentsInChildren<RankV2Item>().First(r => Game.Child<QWText>(r, "Name").text.Length > 0);
        Assert.Equal(all[0].Nick, Game.Child<QWText>(first, "Name").text);
        Close(w);
    }

    [Fact]
    public void ServerBroadcastScrollsInTheHall()
    {
        Game.ToHall();
        // The clock ticks make the text unique, so a broadcast queued by an earlier test cannot
        // match.
        string text = "Broadcast " + System.DateTime.Now.Ticks;
        // Position hall (1), normal style (1), for everyone (1).
        Game.Server.PushBroadcast(1, 1, 1, text);
        // Each broadcast scrolls for 12 s, one after another: others still queued come first.
        Assert.True(Game.Wait(() => UnityEngine.Object.FindObjectsOfType<BroadcastItemNormal>().Any(b => Game.Active(b, null) && Game.Child<Text>(b, "Text").text == text), 60), "broadcast shown");
        // The broadcast must not move the client out of the hall.
        Assert.Equal("HALL", Game.Scene);
    }

    [Fact]
    public void CatchNewsFromTheServerScrollsInTheHallTicker()
    {
        Game.ToHall();
        // The ticks make this news text unique among queued items.
        string text = "Guest caught a golden shark " + System.DateTime.Now.Ticks;
        // Type 3: catch news, queued whatever the switches.
        Game.Server.PushSystemBroadcast(3, text);
        // Contains is used because the ticker may add text around the news.
        Assert.True(Game.Wait(() => UnityEngine.Object.FindObjectsOfType<BroadcastItem>().Any(b => Game.Active(b, null) && Game.Child<Text>(b, "Text").text.Contains(text)), 30), "catch news shown");
        Assert.Equal("HALL", Game.Scene);
    }

    [Fact]
    public void MailButtonRedDotFollowsTheMailListAndLevelShows()
    {
        Game.ToHall();
        HallButtonList list = Buttons;
        // Single fails the test unless the mail button has exactly one RedDotRecver.
        RedDotRecver dot = list.transform.Find("btnMail").GetComponents<RedDotRecver>().Single();
        Game.Server.State.AddMail(Me, "System", "Note", "Just a note.", 0, 0, 0);
        MailWindow2 w = Open<MailWindow2>("btnMail");
        // The red dot is polled while the mail window is open, after the mail list has been
        // received.
        Assert.True(Game.Wait(() => dot.isShow, 5), "red dot on with mail");
        Close(w);
        // The hall's level label must show the account's level as a plain number.
        Assert.Equal(Me.Level.ToString(), Game.Child<Text>(Game.Find<HallTopPanel>(), "UserInfo/UserLevel/UserLevel").text);
    }

    /// <summary>The mail's view, once the window put it up (looked for without the placeholder rule adding one).</summary>
    static MailInfoPanel MailInfo(MailWindow2 w) => w.GetComponentsInChildren<MailInfoPanel>().FirstOrDefault();

    /// <summary>
    /// Waits for the MessageNotify box to be found and active, checks its text against the language
    /// string for textId, and confirms it. The box must be hidden straight after the tap.
    /// </summary>
    static void CloseMessage(int textId)
    {
        Assert.True(Game.Wait(() => Game.Find<MessageNotify>() != null && Game.Active(Game.Find<MessageNotify>(), null), 5), "message " + textId);
        MessageNotify m = Game.Find<MessageNotify>();
        Assert.Equal(LanguageManager.getValueEx(textId), Game.Child<Text>(m, "window/TextInfo/context").text);
        Game.Tap(m, "window/Icon/btnConfirm");
        Assert.False(Game.Active(m, null));
    }
}
