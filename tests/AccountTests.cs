/*
 * Drives the game client through its account windows end to end against the game server in
 * Game.Server. Each test goes to the hall, taps UI paths through Game and waits on windows and
 * message boxes. It then checks both the server's Account record and the client's DataUser and
 * LoginManager data. Server state is read and written under State.Lock, and changes the client
 * must see are sent with PushSwitches or PushOnlineStatus. The tests share one session and one
 * server, so what one test changes stays for the next: phone binding is done only while no phone
 * is bound, and tests that turn on switch 4200 or add online time undo it in finally blocks.
 */
using System.IO;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Account jobs from the hall: user info, nickname, head, signature, password, phone, real name, anti-addiction.</summary>
public class AccountTests
{
    /// <summary>
    /// Shared by BindPhoneOnce and the phone and password tests; Password is what binding sets, and
    /// the password test later moves away from it and back.
    /// </summary>
    const string Phone = "13800138000";
    const string Password = "secret123";

    /// <summary>
    /// Looked up on each read by the uin the client holds, so assertions see what the server stored
    /// rather than the client's own copy.
    /// </summary>
    static Account Me => Game.Server.State.Find(DataUser.Instance.uin);

    static UserBindPanel OpenUserInfo()
    {
        Game.Tap(Game.Find<HallTopPanel>(), "UserInfo/PortraitBG");
        // Opening counts as done once a UserBindPanel exists; the window holding it is the
        // UserInfoWindow that CloseUserInfo closes.
        Assert.True(Game.Wait(() => Game.Find<UserBindPanel>() != null, 5), "user info window");
        Game.Frames(5);
        return Game.Find<UserBindPanel>();
    }

    static void CloseUserInfo()
    {
        UserInfoWindow w = Game.Find<UserInfoWindow>();
        // Does nothing when no user info window is open, so tests can call it at their end even
        // where the flow has already closed it.
        if (w == null) return;
        Game.Tap(w, "btnClose");
        Assert.True(Game.Wait(() => Game.Find<UserInfoWindow>() == null, 5), "user info closed");
    }

    /// <summary>Opens a window from the user info panel by tapping path and waits for it.</summary>
    static T OpenFrom<T>(Component root, string path) where T : WindowBase
    {
        Game.Tap(root, path);
        Assert.True(Game.Wait(() => Game.Find<T>() != null, 5), typeof(T).Name + " shown");
        Game.Frames(3);
        return Game.Find<T>();
    }

    static void Close(WindowBase w)
    {
        // `!w` uses Unity's object truth test, so a window that is already destroyed is skipped
        // like a null one.
        if (w == null || !w) return;
        string name = w.GetType().Name;
        Game.Tap(w, "btnClose");
        // Either destroyed or inactive in the hierarchy counts as closed.
        Assert.True(Game.Wait(() => !w || !w.gameObject.activeInHierarchy, 5), name + " closed");
    }

    /// <summary>The text of the message box, null while none is shown.</summary>
    static string Notice()
    {
        MessageNotify m = Game.Find<MessageNotify>();
        // Null rather than an empty string when no box exists, so a wait for a given text cannot
        // match while nothing is shown.
        return m == null ? null : Game.Child<Text>(m, "window/TextInfo/context").text;
    }

    static void WaitNotice(int key)
    {
        // Compares with the localized string for the key, so the check follows the current
        // language; the failure message carries what was actually shown.
        string want = LanguageManager.getValueEx(key);
        Assert.True(Game.Wait(() => Notice() == want, 5), "notice " + key + ", shown: " + Notice());
    }

    /// <summary>Taps a button of the message box (btnOK, btnCancel, btnConfirm).</summary>
    static void Answer(string button)
    {
        // Taps without waiting, so the box must already be on screen; most calls therefore follow
        // WaitNotice.
        Game.Tap(Game.Find<MessageNotify>(), "window/Icon/" + button);
    }

    static void Type(Component root, string path, string text)
    {
        InputField f = Game.Child<InputField>(root, path);
        // Setting text fires onValueChanged; the end-of-edit event is then raised by hand with the
        // same text, so handlers on either event run as after real typing.
        f.text = text;
        f.onEndEdit.Invoke(text);
    }

    static void SetSwitch(uint id, uint flag)
    {
        // The switch is written under State.Lock and then sent to the client. The wait ends when
        // DataSwitch reports the switch as on exactly when flag is 1, so any other flag is
        // expected to read as off.
        lock (Game.Server.State.Lock) Game.Server.State.Switches[id] = flag;
        Game.Server.PushSwitches();
        Assert.True(Game.Wait(() => DataSwitch.Instance.SwitchFlag((SwitchDefine)id) == (flag == 1), 5), "switch " + id);
    }

    /// <summary>Binds the phone through BindPhoneWindow once per session (jobs 20 and 21 rest on it):
    /// asks a code, is refused with a wrong one, then binds with the code the server sent.</summary>
    internal static void BindPhoneOnce()
    {
        // A phone already in the client's data means binding happened earlier in the session, so
        // the whole flow is skipped.
        if (!string.IsNullOrEmpty(DataUser.Instance.mobile)) return;
        // Another test's account (the session may have changed accounts since) lets the number go.
        lock (Game.Server.State.Lock)
            foreach (Account other in Game.Server.State.Accounts.Values.Where(x => x.Mobile == Phone)) other.Mobile = "";
        UserBindPanel panel = OpenUserInfo();
        BindPhoneWindow w = OpenFrom<BindPhoneWindow>(panel, "BindPanel/Phone");
        Type(w, "window/Phone", Phone);
        Game.Tap(w, "window/btnVerification");
        // The code request is acknowledged by a notice first; only then is the code read from the
        // server's VerifyCodes, keyed by phone number.
        WaitNotice(10010021);
        Answer("btnConfirm");
        string code;
        lock (Game.Server.State.Lock) code = Game.Server.State.VerifyCodes[Phone];

        // A wrong code that surely differs from the sent one: 111111 when the server sent 000000,
        // 000000 for anything else.
        Type(w, "window/Verification", code == "000000" ? "111111" : "000000");
        Type(w, "window/Password", Password);
        Type(w, "window/PasswordConfirm", Password);
        Game.Tap(w, "window/btnConfirm");
        // Each confirm first shows a box that is accepted with btnOK; the server's answer comes
        // after it.
        WaitNotice(10010057);
        Answer("btnOK");
        // The refusal is the UserInfoUpdate group's message for VerifyCodeErr; after it the
        // account still has no phone and the window stays open for another try.
        string refused = ErrorCodeManager.Instance.getErrMsg((int)UserInfoUpdateResultCodeType.VerifyCodeErr, ErrorGroup.UserInfoUpdate);
        Assert.True(Game.Wait(() => Notice() == refused, 5), "wrong code refused, shown: " + Notice());
        Assert.Equal("", Me.Mobile);
        Answer("btnConfirm");
        Assert.NotNull(Game.Find<BindPhoneWindow>());

        // Only the code field changes; the phone and both password fields keep what was typed
        // above.
        Type(w, "window/Verification", code);
        Game.Tap(w, "window/btnConfirm");
        WaitNotice(10010057);
        Answer("btnOK");
        // After the second prompt a success notice follows, and dismissing it leaves no bind
        // window.
        WaitNotice(10100059);
        Answer("btnConfirm");
        Assert.Null(Game.Find<BindPhoneWindow>());
        CloseUserInfo();
    }

    [Fact]
    public void UserInfoShowsThePlayersAccount()
    {
        Game.ToHall();
        UserBindPanel panel = OpenUserInfo();
        Account a = Me;
        Assert.Equal(a.Nick, Game.Child<Text>(panel, "Name/content").text);
        Assert.Equal("ID:" + a.Uin, Game.Child<Text>(panel, "ID/content").text);
        // Level line reads exp over what the level needs, e.g. 120 / 300 when NeedExp gives 300
        // for the account's level.
        Assert.Equal(a.Exp + " / " + State.NeedExp(a.Level), Game.Child<Text>(panel, "Level/content").text);
        Assert.True(Game.Active(Game.Find<UserInfoWindow>(), "window/tableBtnList/btnRealName"), "real-name tab offered");
        // An empty signature shows the default text of key 10100002; the text is waited for rather
        // than read at once.
        string sign = a.Signature.Length > 0 ? a.Signature : LanguageManager.getValueEx(10100002);
        Assert.True(Game.Wait(() => Game.Child<Text>(panel, "Autograph/ExplainText").text == sign, 5), "signature shown");

        // The Setting tab shows the sound settings in place of the account.
        UserInfoWindow w = Game.Find<UserInfoWindow>();
        // Turning a tab's toggle on switches the panel shown; the way back is turning btnBind on.
        Game.Child<Toggle>(w, "window/tableBtnList/btnSetting").isOn = true;
        Game.Frames(2);
        AccountInfoSettingPanel settings = Game.Find<AccountInfoSettingPanel>();
        Assert.True(Game.Active(settings, null), "settings shown");
        Assert.False(Game.Active(panel, null), "account hidden");
        Slider bgm = Game.Child<Slider>(settings, "BgmVolume/Slider");
        float volume = SoundManager.Instance.backVolume;
        Assert.Equal(volume, bgm.value);
        // Moving the slider writes straight to SoundManager's music volume; the old value is put
        // back so later tests keep their sound settings.
        bgm.value = 0.25f;
        Assert.Equal(0.25f, SoundManager.Instance.backVolume);
        bgm.value = volume;
        Game.Child<Toggle>(w, "window/tableBtnList/btnBind").isOn = true;
        Assert.True(Game.Active(panel, null), "account shown again");
        CloseUserInfo();
    }

    [Fact]
    public void NicknameChangeIsSavedAndShown()
    {
        Game.ToHall();
        UserBindPanel panel = OpenUserInfo();
        NameModifyWindow w = OpenFrom<NameModifyWindow>(panel, "Name");
        // NickChanges + 1 gives a name the account has not had on each run, e.g. Fisher3 after two
        // changes, so saving is a real change.
        string nick = "Fisher" + (Me.NickChanges + 1);
        // Only the first change is free: the cost line is expected exactly when the name was
        // changed before, and only then do the coins fall by NickChangeCost.
        bool paid = Me.NickChanges > 0;
        uint coin = Me.Coin;
        Assert.True(Game.Wait(() => Game.Active(w, "window/Note/Coin") == paid, 5), "cost shown only after the free change");
        Type(w, "window/InputNickName", nick);
        Game.Tap(w, "window/btnConfirm");
        WaitNotice(10100018);
        Answer("btnOK");
        Assert.True(Game.Wait(() => Game.Find<NameModifyWindow>() == null, 5), "nickname window closed");
        Assert.Equal(nick, Me.Nick);
        Assert.Equal(paid ? coin - Game.Server.State.NickChangeCost : coin, Me.Coin);
        Assert.Equal(nick, DataUser.Instance.nick);
        Assert.Equal(nick, Game.Child<Text>(panel, "Name/content").text);
        Assert.Equal(nick, Game.Child<Text>(Game.Find<HallTopPanel>(), "UserInfo/UserName").text);
        // Another notice follows once the name is saved; it is dismissed before the user info
        // closes.
        WaitNotice(10100000);
        Answer("btnConfirm");
        CloseUserInfo();
    }

    [Fact]
    public void NicknameOfOneLetterOrWithATraditionalCharacterIsRefused()
    {
        Game.ToHall();
        UserBindPanel panel = OpenUserInfo();
        NameModifyWindow w = OpenFrom<NameModifyWindow>(panel, "Name");
        string before = Me.Nick;
        Type(w, "window/InputNickName", "a");
        Game.Tap(w, "window/btnConfirm");
        // The confirm box is answered at once; the refusal notice only comes after it.
        Answer("btnOK");
        WaitNotice(10100007);
        Answer("btnConfirm");
        // A name with a traditional character gets its own refusal; after both attempts the server
        // still holds the old name.
        Type(w, "window/InputNickName", "漁夫");
        Game.Tap(w, "window/btnConfirm");
        Answer("btnOK");
        WaitNotice(10100066);
        Answer("btnConfirm");
        Assert.Equal(before, Me.Nick);
        Close(w);
        CloseUserInfo();
    }

    [Fact]
    public void SystemHeadIsChosenWithHeadCustomOff()
    {
        Game.ToHall();
        // With switch 4200 off, btnChgIcon opens the system head picker; with it on, the tests
        // below get HeadSelectWindow for a picked photo.
        SetSwitch(4200, 0);
        UserBindPanel panel = OpenUserInfo();
        SystemHeadSelectWindow w = OpenFrom<SystemHeadSelectWindow>(panel, "btnChgIcon");
        Toggle head5 = Game.Child<Toggle>(w, "window/headGroud/head5");
        head5.isOn = true;
        // Exactly head5 is on among all head items: turning it on switched any earlier choice off.
        Assert.Equal(new[] { head5 }, w.GetComponentsInChildren<HeadItem>().Select(h => h.GetComponent<Toggle>()).Where(t => t.isOn));
        Game.Tap(w, "window/btnConfirm");
        Assert.True(Game.Wait(() => Game.Find<SystemHeadSelectWindow>() == null, 5), "head window closed");
        // The server stores the chosen head by that name, and the client's DataUser follows it.
        Assert.Equal("头像5", Me.Pic);
        Assert.Equal("头像5", DataUser.Instance.pic);
        CloseUserInfo();
    }

    [Fact]
    public void CustomHeadIsUploadedFromThePickedFile()
    {
        Game.ToHall();
        SetSwitch(4200, 1);
        // The process id in the file name keeps runs in separate processes from sharing one file.
        string file = Path.Combine(Path.GetTempPath(), "account-head-" + System.Environment.ProcessId + ".png");
        // A fixed PNG image, decoded from base64 and written to disk so the host can hand its path
        // over.
        byte[] png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
        File.WriteAllBytes(file, png);
        try
        {
            UserBindPanel panel = OpenUserInfo();
            HeadSelectWindow w = OpenFrom<HeadSelectWindow>(panel, "btnChgIcon");
            // The Android host bridge answers the photo pick with this path.
            HostBridge.AndroidHost.Set("image_path", file);
            Game.Tap(w, "window/PhotoLib");
            WaitNotice(10300000);
            Answer("btnConfirm");
            // The uploaded head is stored as a URL on the loopback address.
            Assert.StartsWith("http://127.0.0.1:", Me.Pic);
            // The client takes the new URL only after the review notice, so it is waited for.
            Assert.True(Game.Wait(() => DataUser.Instance.pic == Me.Pic, 5), "head taken after the review");
            Assert.Equal(Me.Pic, AccountManger.Instance.getHeadImage());
            CloseUserInfo();
        }
        finally
        {
            // Undone whatever happened: an empty path, the file deleted, and switch 4200 back off
            // for the other tests.
            HostBridge.AndroidHost.Set("image_path", "");
            File.Delete(file);
            SetSwitch(4200, 0);
        }
    }

    [Fact]
    public void CancelledHeadPickShowsTheNoPictureNotice()
    {
        Game.ToHall();
        SetSwitch(4200, 1);
        try
        {
            UserBindPanel panel = OpenUserInfo();
            string before = Me.Pic;
            HeadSelectWindow w = OpenFrom<HeadSelectWindow>(panel, "btnChgIcon");
            // An empty path makes the pick come back with nothing; the no-picture notice follows
            // and the head stays as it was.
            HostBridge.AndroidHost.Set("image_path", "");
            Game.Tap(w, "window/Camera");
            WaitNotice(10300003);
            Answer("btnConfirm");
            Assert.Equal(before, Me.Pic);
            CloseUserInfo();
        }
        finally
        {
            SetSwitch(4200, 0);
        }
    }

    [Fact]
    public void SignatureIsSavedAndShown()
    {
        Game.ToHall();
        UserBindPanel panel = OpenUserInfo();
        AutographWindow w = OpenFrom<AutographWindow>(panel, "Autograph");
        // Ticks mod 1000 varies the text between runs, e.g. Gone fishing 417, so saving changes
        // the stored signature.
        string sign = "Gone fishing " + System.DateTime.Now.Ticks % 1000;
        Type(w, "window/Autograph", sign);
        Game.Tap(w, "window/btnConfirm");
        Assert.True(Game.Wait(() => Game.Find<AutographWindow>() == null, 5), "signature window closed");
        Assert.Equal(sign, Me.Signature);
        Assert.Equal(sign, Game.Child<Text>(panel, "Autograph/ExplainText").text);
        CloseUserInfo();
    }

    [Fact]
    public void EmptySignatureIsRefused()
    {
        Game.ToHall();
        UserBindPanel panel = OpenUserInfo();
        AutographWindow w = OpenFrom<AutographWindow>(panel, "Autograph");
        Type(w, "window/Autograph", "");
        Game.Tap(w, "window/btnConfirm");
        WaitNotice(10100005);
        Answer("btnConfirm");
        // The window stays open after the refusal and is closed with its cancel button.
        Game.Tap(w, "window/btnCancel");
        Assert.True(Game.Wait(() => Game.Find<AutographWindow>() == null, 5), "signature window closed");
        CloseUserInfo();
    }

    [Fact]
    public void PhoneIsBoundWithTheTextedCode()
    {
        Game.ToHall();
        BindPhoneOnce();
        Assert.Equal(Phone, Me.Mobile);
        // The server keeps a hash of phone and password. It is checked against the password the
        // client last logged in with, which need not be Password once the password test has run.
        Assert.Equal(State.PasswdMd5Of(Phone, LoginManager.Instance.curSuccLoginAccount.passwd), Me.PasswdMd5);
        Assert.Equal(Phone, DataUser.Instance.mobile);
        // Binding turns the logged-in account into a mobile account.
        Assert.Equal(ACCOUNT_TYPE.MOBILE, LoginManager.Instance.curSuccLoginAccount.accountType);
        UserBindPanel panel = OpenUserInfo();
        Assert.Equal(Phone, Game.Child<Text>(panel, "BindPanel/Phone/content").text);
        CloseUserInfo();
    }

    [Fact]
    public void PasswordChangeNeedsABoundPhoneThenTakesTheNewOne()
    {
        Game.ToHall();
        // The refusal can only be seen without a bound phone: the password button then gives
        // notice 10010027 and no window. The phone is bound afterwards.
        if (string.IsNullOrEmpty(DataUser.Instance.mobile))
        {
            UserBindPanel unbound = OpenUserInfo();
            Game.Tap(unbound, "BindPanel/Password");
            WaitNotice(10010027);
            Answer("btnConfirm");
            Assert.Null(Game.Find<PwdModifyWindow>());
            CloseUserInfo();
            BindPhoneOnce();
        }
        string old = LoginManager.Instance.curSuccLoginAccount.passwd;
        // Alternates so each run changes the password: secret123 becomes another456, and the next
        // run changes it back.
        string next = old == Password ? "another456" : Password;
        UserBindPanel panel = OpenUserInfo();
        PwdModifyWindow w = OpenFrom<PwdModifyWindow>(panel, "BindPanel/Password");
        // The old password with a letter added is refused with OldPasswordErr's message, and the
        // stored hash stays.
        Type(w, "window/OriginalPassword", old + "x");
        Type(w, "window/Password", next);
        Type(w, "window/PasswordConfirm", next);
        Game.Tap(w, "window/btnConfirm");
        string refused = ErrorCodeManager.Instance.getErrMsg((int)UserInfoUpdateResultCodeType.OldPasswordErr, ErrorGroup.UserInfoUpdate);
        Assert.True(Game.Wait(() => Notice() == refused, 5), "wrong old password refused, shown: " + Notice());
        Answer("btnConfirm");
        Assert.NotEqual(State.PasswdMd5Of(Phone, next), Me.PasswdMd5);
        Type(w, "window/OriginalPassword", old);
        // The old password is right this time, but 1234567 as the new one is refused with notice
        // 10100065.
        Type(w, "window/Password", "1234567");
        Type(w, "window/PasswordConfirm", "1234567");
        Game.Tap(w, "window/btnConfirm");
        WaitNotice(10100065);
        Answer("btnConfirm");
        // The old password field still holds the right value from above; only the new pair is
        // typed again.
        Type(w, "window/Password", next);
        Type(w, "window/PasswordConfirm", next);
        Game.Tap(w, "window/btnConfirm");
        Assert.True(Game.Wait(() => Game.Find<PwdModifyWindow>() == null, 5), "password window closed");
        Assert.Equal(State.PasswdMd5Of(Phone, next), Me.PasswdMd5);
        // On success the client's stored login password changes too, so the next run starts from
        // next.
        Assert.Equal(next, LoginManager.Instance.curSuccLoginAccount.passwd);
        WaitNotice(10010012);
        Answer("btnConfirm");
        CloseUserInfo();
    }

    [Fact]
    public void RealNameIsSubmittedFromTheHallButton()
    {
        Game.ToHall();
        HallButtonList hall = Game.Find<HallButtonList>();
        Game.Tap(hall, "btnIdentification");
        Assert.True(Game.Wait(() => Game.Find<RealNamePanel>() != null, 5), "real-name panel");
        Game.Frames(5);
        RealNamePanel panel = Game.Find<RealNamePanel>();
        Assert.True(Game.Child<Toggle>(Game.Find<UserInfoWindow>(), "window/tableBtnList/btnRealName").isOn);
        Assert.Equal(LanguageManager.getValueEx(10220009), Game.Child<Text>(panel, "InputList/verifyStatus/StatusText").text);

        // Ten digits get one notice, and a full eighteen-digit number with a one-letter name gets
        // another; only both valid together are accepted.
        Type(panel, "InputList/identityCard", "1101012015");
        Type(panel, "InputList/userName", "张小明");
        Game.Tap(panel, "BtnSubmit");
        WaitNotice(10220012);
        Answer("btnConfirm");

        Type(panel, "InputList/identityCard", "110101201501010018");
        Type(panel, "InputList/userName", "x");
        Game.Tap(panel, "BtnSubmit");
        WaitNotice(10220013);
        Answer("btnConfirm");

        Type(panel, "InputList/userName", "张小明");
        Game.Tap(panel, "BtnSubmit");
        WaitNotice(10220020);
        Answer("btnConfirm");
        Assert.True(Game.Wait(() => Game.Find<UserInfoWindow>() == null, 5), "user info closed after submitting");
        Assert.Equal("110101201501010018", Me.IdNo);
        Assert.Equal(4u, Me.IdStatus);

        // Verified: the hall's button goes; from the user info's tab the panel asks the status: a minor, the form locked.
        Assert.True(Game.Wait(() => !Game.Active(hall, "btnIdentification"), 5), "real-name button hidden");
        OpenUserInfo();
        Game.Child<Toggle>(Game.Find<UserInfoWindow>(), "window/tableBtnList/btnRealName").isOn = true;
        Assert.True(Game.Wait(() => Game.Find<RealNamePanel>() != null, 5), "real-name panel again");
        panel = Game.Find<RealNamePanel>();
        Assert.True(Game.Wait(() => Game.Child<Text>(panel, "InputList/verifyStatus/StatusText").text == LanguageManager.getValueEx(10220007), 5), "verified status shown");
        Assert.False(Game.Active(panel, "BtnSubmit"));
        // The name comes back masked except for its last character: 张小明 shows as **明.
        Assert.Equal("**明", Game.Child<InputField>(panel, "InputList/userName").text);
        CloseUserInfo();
    }

    [Fact]
    public void AntiAddictionCutsProfitAfterThreeHoursOnline()
    {
        Game.ToHall();
        HallTopPanel top = Game.Find<HallTopPanel>();
        uint uin = Me.Uin;
        // An earlier online time of 3.5 hours puts the account past three hours before the status
        // is pushed.
        lock (Game.Server.State.Lock) Game.Server.State.OnlineBefore[uin] = System.TimeSpan.FromHours(3.5);
        try
        {
            Game.Server.PushOnlineStatus();
            WaitNotice(10220002);
            Answer("btnConfirm");
            Assert.True(Game.Active(top, "AntiAddiction"), "anti-addiction button shown");
            // Past the limit, profit is halved: 100 gives 50.
            Assert.Equal(50, AntiAddictionManager.Instance.CaculateAntiAddictionProfit(100));
            Game.Tap(top, "AntiAddiction");
            Assert.Equal(LanguageManager.getValueEx(10220004), Game.Child<Text>(top, "AntiAddiction/Notice/Text").text);
            Assert.True(Game.Active(top, "AntiAddiction/Notice"));
            // Tapping the button shows a notice with the text of key 10220004, and the notice
            // hides by itself.
            Assert.True(Game.Wait(() => !Game.Active(top, "AntiAddiction/Notice"), 5), "notice hides");
        }
        finally
        {
            // The online time is removed and pushed even when the test fails, so later tests run
            // without the limit; the button is then expected to go.
            lock (Game.Server.State.Lock) Game.Server.State.OnlineBefore.Remove(uin);
            Game.Server.PushOnlineStatus();
        }
        Assert.True(Game.Wait(() => !Game.Active(top, "AntiAddiction"), 5), "anti-addiction button hidden");
    }
}
