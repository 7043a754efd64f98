/*
 * Exercises the client's login flows end to end. Tests leave the hall through ChangeAccount, or
 * restart the client through Restart and StartAgain. They drive the login, password reset,
 * register, agreement and real-name screens by filling input fields and tapping buttons, then
 * check LoginManager and DataUser on the client and the stub server's State. Which login scene
 * appears depends on the login type and SDK flag set through SetLoginType, and some buttons depend
 * on server switches set through SetSwitch. Message boxes are read and answered through the shared
 * MessageNotify instance. Many tests end with BackToHallAsGuest, and try/finally blocks put login
 * type, switches, host values and the server back.
 */
using System.Collections.Generic;
using System.Linq;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Login jobs: agreement, real-name notice, guest / account / SDK / WeChat login, reset password,
/// register, change account, quit, reconnect. Each test goes back to the hall logged in as a guest.</summary>
public class LoginJobsTests
{
    /// <summary>
    /// Separate phone numbers let the account-login and reset tests own different mobile accounts,
    /// so one test's password change cannot break the other.
    /// </summary>
    const string Phone7 = "13800138007";
    const string Phone11 = "13800138011";

    static MessageNotify Notify => (MessageNotify)MessageNotify.Instance;

    /// <summary>
    /// This is true only while the box's window is active and its text equals the language string
    /// for id. It is checked once, so callers wrap it in Game.Wait when a server reply must come
    /// first.
    /// </summary>
    static bool NotifyShows(int id) => Game.Active(Notify, "window") && Game.Child<Text>(Notify, "window/TextInfo/context").text == LanguageManager.getValueEx(id);

    static void TapNotify(string button) => Game.Tap(Notify, "window/Icon/" + button);

    /// <summary>The login type and SDK-account flag the Java side hands the client at start (ClientParam LoginType / UseAccount).</summary>
    static void SetLoginType(int loginType, bool useSdkAccount)
    {
        IClientInfoWriter writer = MonoManagerBase<ClientManager, IClientManager>.Instance.clientWriter;
        writer.loginType = loginType;
        writer.isUseSdkAccount = useSdkAccount;
    }

    /// <summary>
    /// Writes the switch under the lock and pushes the switch table. It then waits until the
    /// client's DataSwitch reports the switch on exactly when flag is 1, so any other flag value is
    /// expected to read as off.
    /// </summary>
    static void SetSwitch(uint id, uint flag)
    {
        lock (Game.Server.State.Lock) Game.Server.State.Switches[id] = flag;
        Game.Server.PushSwitches();
        Assert.True(Game.Wait(() => DataSwitch.Instance.SwitchFlag((SwitchDefine)id) == (flag == 1), 5), "switch " + id);
    }

    /// <summary>
    /// Setting InputField.text does not raise onEndEdit, so the handler is invoked by hand, as when
    /// the player finishes typing.
    /// </summary>
    static void Fill(Component root, string path, string text)
    {
        InputField f = Game.Child<InputField>(root, path);
        f.text = text;
        f.onEndEdit.Invoke(text);
    }

    /// <summary>
    /// Reuses the account bound to the phone, or creates one of type 2 with the phone as its name.
    /// Either way it sets the mobile and the password hash, so running a test again starts from a
    /// known password.
    /// </summary>
    static Account MobileAccount(string phone, string passwd)
    {
        Account a = Game.Server.State.FindByMobile(phone) ?? Game.Server.State.Create(2, phone, "");
        lock (Game.Server.State.Lock)
        {
            a.Mobile = phone;
            // The stored value is State.PasswdMd5Of of phone and password, the same function the
            // tests use to check later password changes.
            a.PasswdMd5 = State.PasswdMd5Of(phone, passwd);
        }
        return a;
    }

    /// <summary>Hall avatar → user info → "change account" → OK: the login scene of the login type.</summary>
    static void ChangeAccount(string scene)
    {
        Game.Tap(Game.Find<HallTopPanel>(), "UserInfo/PortraitBG");
        Assert.True(Game.Wait(() => Game.Find<UserBindPanel>() != null, 5), "user info window");
        Game.Frames(3);
        Game.Tap(Game.Find<UserBindPanel>(), "btnLoginOut");
        Assert.True(NotifyShows(10010030), "change account asks first");
        TapNotify("btnOK");
        // The hall's top panel must also be gone, so an unloading hall scene cannot satisfy the
        // wait.
        Assert.True(Game.Wait(() => Game.Scene == scene && Game.Find<HallTopPanel>() == null, 10), scene + " scene, not " + Game.Scene);
        // A few frames let the new login panel set itself up before a test taps it.
        Game.Frames(3);
    }

    /// <summary>The WeChat login server's address (config key WeChatLoginServer, which the config asset lacks).</summary>
    static void WeChatServer()
    {
        // The address is set only when the key is empty, and it points at the stub's HTTP port
        // under /wechat.
        if (ConfigManager.Instance.getString("WeChatLoginServer", string.Empty).Length == 0)
            ConfigManager.Instance.setValue("WeChatLoginServer", "http://127.0.0.1:" + Game.Server.HttpPort + "/wechat");
    }

    /// <summary>The client's own restart (ConnectManager.ReStart): update check again and the UPDATE scene, as at start.</summary>
    static UpdatePanel Restart()
    {
        // ReStart runs the client's restart path; the test then waits for the UPDATE scene and its
        // panel.
        ConnectManager.Instance.ReStart();
        Assert.True(Game.Wait(() => Game.Scene == "UPDATE" && Game.Find<UpdatePanel>() != null, 10), "UPDATE scene, not " + Game.Scene);
        return Game.Find<UpdatePanel>();
    }

    /// <summary>
    /// In the hall means the HALL scene, a top panel, and an account that LoginManager records as
    /// logged in.
    /// </summary>
    static bool InHall() => Game.Scene == "HALL" && Game.Find<HallTopPanel>() != null && LoginManager.Instance.curSuccLoginAccount != null;

    /// <summary>Back to the hall as the device's guest (LOGIN scene, guest button).</summary>
    static void BackToHallAsGuest()
    {
        // Login type 0 without the SDK account makes change account land on the LOGIN scene with
        // its guest button.
        SetLoginType(0, false);
        if (Game.Scene == "HALL" && Game.Find<HallTopPanel>() != null)
        {
            // A guest already in the hall needs no new login; only a leftover message box is
            // closed.
            if (LoginManager.Instance.curSuccLoginAccount != null && LoginManager.Instance.curSuccLoginAccount.accountType == ACCOUNT_TYPE.GUEST)
            {
                DismissNotify();
                return;
            }
            ChangeAccount("LOGIN");
        }
        // When the client is not in the hall, for example left in a login scene by a failed test,
        // it goes straight to waiting for the LOGIN panel.
        DismissNotify();
        Assert.True(Game.Wait(() => Game.Find<LoginPanel>() != null, 10), "LOGIN scene, not " + Game.Scene);
        Game.Tap(Game.Find<LoginPanel>(), "LoginPanel/btnGuest");
        Assert.True(Game.Wait(InHall, 20), "back in the hall, not " + Game.Scene);
        // The hall can raise a start pop-up for guests after arriving, so a few frames pass before
        // it is dismissed.
        Game.Frames(5);
        DismissNotify();
    }

    /// <summary>Closes a message box that is up (e.g. the hall's start pop-up for guests) as the player would.</summary>
    static void DismissNotify()
    {
        // When no box is up, nothing is tapped. Otherwise the first active button of close, cancel
        // and confirm, tried in that order, is tapped.
        if (!Game.Active(Notify, "window"))
            return;
        foreach (string b in new[] { "btnClose", "btnCancel", "btnConfirm" })
        {
            if (Game.Active(Notify, "window/Icon/" + b))
            {
                TapNotify(b);
                return;
            }
        }
    }

    [Fact]
    public void ChangeAccountAsksFirstThenOpensTheLoginSceneAndTheGuestComesBack()
    {
        Game.ToHall();
        BackToHallAsGuest();
        // The guest's uin is kept to prove the same guest account comes back after logging out.
        uint guest = DataUser.Instance.uin;

        // Cancel keeps the player logged in.
        Game.Tap(Game.Find<HallTopPanel>(), "UserInfo/PortraitBG");
        Assert.True(Game.Wait(() => Game.Find<UserBindPanel>() != null, 5), "user info window");
        Game.Frames(3);
        Game.Tap(Game.Find<UserBindPanel>(), "btnLoginOut");
        Assert.True(NotifyShows(10010030));
        TapNotify("btnCancel");
        Assert.False(Game.Active(Notify, "window"));
        Assert.NotNull(LoginManager.Instance.curSuccLoginAccount);
        // Cancel leaves the user info window open, so it is closed by hand before the next step.
        Game.Tap(Game.Find<UserInfoWindow>(), "btnClose");
        Assert.True(Game.Wait(() => Game.Find<UserInfoWindow>() == null, 5), "user info closed");

        // OK logs out and opens the LOGIN scene (login type 0).
        ChangeAccount("LOGIN");
        // OK has cleared the logged-in account before the LOGIN scene shows.
        Assert.Null(LoginManager.Instance.curSuccLoginAccount);
        Game.Tap(Game.Find<LoginPanel>(), "LoginPanel/btnGuest");
        Assert.True(Game.Wait(InHall, 20), "hall");
        Assert.Equal(guest, DataUser.Instance.uin);
    }

    [Fact]
    public void GuestButtonsOfTheSdkAndWeChatLoginScenesLogTheGuestIn()
    {
        Game.ToHall();
        BackToHallAsGuest();
        uint guest = DataUser.Instance.uin;
        try
        {
            // LOGIN_SDKANDGUEST shows its guest button for login type 3 only.
            SetLoginType(3, false);
            ChangeAccount("LOGIN_SDKANDGUEST");
            Game.Tap(Game.Find<LoginPanel_SdkAndGuest>(), "LoginPanel/btnGuest");
            Assert.True(Game.Wait(InHall, 20), "hall from LOGIN_SDKANDGUEST");
            Assert.Equal(guest, DataUser.Instance.uin);

            // LOGIN_WECHAT shows it only with switch WECHAT_LOGIN_GUEST.
            WeChatServer();
            SetSwitch(5002, 0);
            SetLoginType(4, false);
            ChangeAccount("LOGIN_WECHAT");
            // With the guest switch off, the WeChat scene hides its guest button, so the test logs
            // in through WeChat instead.
            Assert.False(Game.Active(Game.Find<LoginWechatPanel>(), "LoginPanel/btnGuest"));
            Game.Tap(Game.Find<LoginWechatPanel>(), "LoginPanel/btnLogin");
            Assert.True(Game.Wait(InHall, 20), "hall by WeChat");
            SetSwitch(5002, 1);
            ChangeAccount("LOGIN_WECHAT");
            Game.Tap(Game.Find<LoginWechatPanel>(), "LoginPanel/btnGuest");
            Assert.True(Game.Wait(InHall, 20), "hall from LOGIN_WECHAT");
            Assert.Equal(guest, DataUser.Instance.uin);
        }
        finally
        {
            // Restored in finally so a failed step does not leave later tests on the SDK or WeChat
            // login types.
            SetLoginType(0, false);
            // The switch is put back only if the hall was reached, since SetSwitch waits for the
            // client to report it.
            if (InHall()) SetSwitch(5002, 0);
        }
        // A WeChat login may be the current account at this point, so the test logs back in as the
        // guest.
        BackToHallAsGuest();
    }

    [Fact]
    public void AccountLoginChecksThePhoneRefusesAWrongPasswordAndLogsTheOwnerIn()
    {
        Game.ToHall();
        Account owner = MobileAccount(Phone7, "secret7");
        ChangeAccount("LOGIN");
        LoginPanel panel = Game.Find<LoginPanel>();

        Fill(panel, "LoginPanel/InputAccount", "12345");
        Fill(panel, "LoginPanel/InputPasswd", "secret7");
        Game.Tap(panel, "LoginPanel/btnLogin");
        // This is checked without a wait: a five-digit account is refused before any server call.
        Assert.True(NotifyShows(10010002), "not a phone number");
        TapNotify("btnConfirm");

        // A wrong password: the server refuses, the client offers to change account.
        Fill(panel, "LoginPanel/InputAccount", Phone7);
        Fill(panel, "LoginPanel/InputPasswd", "wrong77");
        Game.Tap(panel, "LoginPanel/btnLogin");
        // The expected text is the client's message for the auth error errAccountFault.
        string refused = ErrorCodeManager.Instance.getErrMsg((int)AuthErrorCode.errAccountFault, ErrorGroup.AuthErrorCode);
        Assert.True(Game.Wait(() => Game.Active(Notify, "window") && Game.Child<Text>(Notify, "window/TextInfo/context").text == refused, 10), "refused");
        // A refused login leaves no logged-in account.
        Assert.Null(LoginManager.Instance.curSuccLoginAccount);
        TapNotify("btnConfirm");
        Assert.True(Game.Wait(() => Game.Scene == "LOGIN" && Game.Find<LoginPanel>() != null, 10), "LOGIN again");
        Game.Frames(3);
        panel = Game.Find<LoginPanel>();
        // The LOGIN scene reopens with the phone number still filled in, so only the password is
        // typed again.
        Assert.Equal(Phone7, Game.Child<InputField>(panel, "LoginPanel/InputAccount").text);

        Fill(panel, "LoginPanel/InputPasswd", "secret7");
        Game.Tap(panel, "LoginPanel/btnLogin");
        Assert.True(Game.Wait(InHall, 20), "hall");
        Assert.Equal(owner.Uin, DataUser.Instance.uin);
        // The login is recorded as a mobile account, not a guest.
        Assert.Equal(ACCOUNT_TYPE.MOBILE, LoginManager.Instance.curSuccLoginAccount.accountType);
        BackToHallAsGuest();
    }

    [Fact]
    public void ResetPasswordSendsACodeChecksTheNewPasswordAndLogsInWithIt()
    {
        Game.ToHall();
        Account owner = MobileAccount(Phone11, "oldpass11");
        ChangeAccount("LOGIN");
        Game.Tap(Game.Find<LoginPanel>(), "LoginPanel/btnGetpasswd");
        Assert.True(Game.Wait(() => Game.Find<PwdResetWindow>() != null, 5), "reset window");
        PwdResetWindow w = Game.Find<PwdResetWindow>();

        Fill(w, "window/Phone", Phone11);
        Game.Tap(w, "window/btnVerification");
        Assert.True(Game.Wait(() => NotifyShows(10010021), 10), "code sent");
        TapNotify("btnConfirm");
        string code;
        // The stub keeps the last code it sent for each phone in VerifyCodes, read under its lock.
        lock (Game.Server.State.Lock) code = Game.Server.State.VerifyCodes[Phone11];

        Fill(w, "window/Verification", code);
        Fill(w, "window/Password", "12345");
        Fill(w, "window/PasswordConfirm", "12345");
        Game.Tap(w, "window/btnReset");
        // A five-character password is refused at once on the client.
        Assert.True(NotifyShows(10010020), "too short");
        TapNotify("btnConfirm");

        // A wrong code is refused by the server, the window stays.
        Fill(w, "window/Verification", "99999");
        Fill(w, "window/Password", "newpass11");
        Fill(w, "window/PasswordConfirm", "newpass11");
        Game.Tap(w, "window/btnReset");
        Assert.True(Game.Wait(() => NotifyShows(10010036), 10), "wrong code refused");
        TapNotify("btnConfirm");
        // The wrong code left the stored password hash unchanged.
        Assert.Equal(State.PasswdMd5Of(Phone11, "oldpass11"), owner.PasswdMd5);

        Fill(w, "window/Verification", code);
        Game.Tap(w, "window/btnReset");
        Assert.True(Game.Wait(InHall, 20), "hall");
        Assert.Equal(owner.Uin, DataUser.Instance.uin);
        // A successful reset logs the account in and stores the new password's hash.
        Assert.Equal(State.PasswdMd5Of(Phone11, "newpass11"), owner.PasswdMd5);
        BackToHallAsGuest();
    }

    [Fact]
    public void ResetPasswordOfAPhoneNoAccountHasIsRefused()
    {
        Game.ToHall();
        const string stranger = "13900139011";
        Assert.Null(Game.Server.State.FindByMobile(stranger));
        ChangeAccount("LOGIN");
        Game.Tap(Game.Find<LoginPanel>(), "LoginPanel/btnGetpasswd");
        Assert.True(Game.Wait(() => Game.Find<PwdResetWindow>() != null, 5), "reset window");
        PwdResetWindow w = Game.Find<PwdResetWindow>();
        Fill(w, "window/Phone", stranger);
        Game.Tap(w, "window/btnVerification");
        Assert.True(Game.Wait(() => NotifyShows(10010021), 10), "code sent");
        TapNotify("btnConfirm");
        string code;
        // A code is still sent for a phone without an account; the refusal comes only at reset.
        lock (Game.Server.State.Lock) code = Game.Server.State.VerifyCodes[stranger];
        Fill(w, "window/Verification", code);
        Fill(w, "window/Password", "newpass11");
        Fill(w, "window/PasswordConfirm", "newpass11");
        Game.Tap(w, "window/btnReset");
        Assert.True(Game.Wait(() => NotifyShows(10010023), 10), "phone not bound");
        TapNotify("btnConfirm");
        Assert.Null(Game.Server.State.FindByMobile(stranger));
        Game.Tap(w, "btnClose");
        Assert.True(Game.Wait(() => Game.Find<PwdResetWindow>() == null, 5), "reset window closed");
        BackToHallAsGuest();
    }

    [Fact]
    public void SdkLoginSignsInTheChannelUser()
    {
        Game.ToHall();
        try
        {
            // Login type 1 with the SDK account: change account asks the SDK, whose callback logs its user in.
            SetLoginType(1, true);
            ChangeAccount("LOGIN_SDKANDGUEST");
            Assert.True(Game.Wait(InHall, 20), "hall, not " + Game.Scene);
            // The SDK's user id comes from the host bridge's Android values. The stub keeps that
            // account under type 3 with the id as its name.
            string user = HostBridge.AndroidHost.Get("login_user_id");
            Account a = Game.Server.State.FindByName(3, user);
            Assert.NotNull(a);
            Assert.Equal(a.Uin, DataUser.Instance.uin);
            Assert.Equal(ACCOUNT_TYPE.SDK, LoginManager.Instance.curSuccLoginAccount.accountType);

            // Login type 3 without the SDK account: the SDK button signs in through the SDK, then the saved account logs in.
            SetLoginType(3, false);
            ChangeAccount("LOGIN_SDKANDGUEST");
            // For login type 3 the SDK-and-guest scene shows the guest button as well.
            Assert.True(Game.Active(Game.Find<LoginPanel_SdkAndGuest>(), "LoginPanel/btnGuest"));
            Game.Tap(Game.Find<LoginPanel_SdkAndGuest>(), "LoginPanel/btnLogin");
            Assert.True(Game.Wait(InHall, 20), "hall, not " + Game.Scene);
            // The SDK button stores the same channel user, so the same account logs in.
            Assert.Equal(user, SdkManager.Instance.sdkAccount);
            Assert.Equal(a.Uin, DataUser.Instance.uin);
        }
        finally
        {
            SetLoginType(0, false);
        }
        BackToHallAsGuest();
    }

    [Fact]
    public void WeChatLoginTurnsTheAuthCodeIntoTheUsersAccount()
    {
        Game.ToHall();
        WeChatServer();
        try
        {
            SetLoginType(4, false);
            ChangeAccount("LOGIN_WECHAT");
            LoginWechatPanel panel = Game.Find<LoginWechatPanel>();

            // Auth refused on the phone: a toast, no login.
            HostBridge.AndroidHost.Set("wechat_auth_code", "");
            Game.Tap(panel, "LoginPanel/btnLogin");
            // The toast is searched including inactive Text children, because the true flag makes
            // GetComponentsInChildren return inactive ones too.
            Assert.True(Game.Wait(() => UnityEngine.Object.FindObjectsOfType<TipItemToast>().Any(t => t.GetComponentsInChildren<Text>(true).Any(x => x.text == LanguageManager.getValueEx(180702004))), 5), "auth failed toast");
            HostBridge.AndroidHost.Set("wechat_auth_code", "code-of-the-test");
            // A wait whose predicate is never true acts as a pause of 0.6 before the second tap.
            Game.Wait(() => false, 0.6f);

            Game.Tap(panel, "LoginPanel/btnLogin");
            Assert.True(Game.Wait(InHall, 20), "hall, not " + Game.Scene);
            string union = LoginManager.Instance.curSuccLoginAccount.account;
            string open;
            // The stub maps WeChat open ids to union ids. Single fails unless exactly one open id
            // maps to the logged-in union id.
            lock (Game.Server.State.Lock) open = Game.Server.State.WeChatUsers.Single(kv => kv.Value == union).Key;
            Assert.Equal(Game.Server.State.FindByName(3, union).Uin, DataUser.Instance.uin);
            Assert.Equal(ACCOUNT_TYPE.WECHAT, LoginManager.Instance.curSuccLoginAccount.accountType);
            // The client saves the open id under the key "WX_" plus the union id.
            Assert.Equal(open, QWLib.Utility.SettingTool.ReadString("WX_" + union, ""));
        }
        finally
        {
            // Reload puts the host bridge values back, undoing the auth codes set above.
            HostBridge.AndroidHost.Reload();
            SetLoginType(0, false);
        }
        BackToHallAsGuest();
    }

    [Fact]
    public void BackKeyAsksBeforeQuittingAndCancelStays()
    {
        Game.ToHall();
        // OK would call Application.Quit (Host.RequestQuit ends the shared session), so only Cancel is taken.
        // Back closes what is on top first (a start pop-up of the hall, say); pressed until the quit question comes.
        for (int i = 0; i < 10 && !NotifyShows(1043); i++)
        {
            Game.Frames(5);
            Input.SimulateKeyDown(KeyCode.Escape);
            Game.Frames(2);
        }
        Assert.True(NotifyShows(1043), "quit asked");
        // The OK button's label is checked, but OK is never tapped.
        Assert.Equal(LanguageManager.getValueEx(2022), Game.Child<Text>(Notify, "window/TextInfo/textOK").text);
        TapNotify("btnCancel");
        Assert.False(Game.Active(Notify, "window"));
        // Cancel must not have asked the host to quit.
        Assert.False(Host.QuitRequested);
        Assert.True(InHall());
    }

    [Fact]
    public void ServerDropMidSessionReconnectsToTheHallOnceTheServerIsBack()
    {
        Game.ToHall();
        BackToHallAsGuest();
        uint guest = DataUser.Instance.uin;
        // Disposing the server drops the client's connection mid-session.
        Game.Server.Dispose();
        try
        {
            Assert.True(Game.Wait(() => Game.Scene == "AUTOLOGIN", 10), "relogin scene, not " + Game.Scene);
            // The connect fails until the server is back; after a few tries the player is asked to retry.
            Assert.True(Game.Wait(() => NotifyShows(1013), 30), "retry asked");
        }
        finally
        {
            // The server restarts in finally, so later tests have one even if the waits fail.
            Game.RestartServer();
        }
        // The confirm on the retry question reconnects to the restarted server, as the same guest.
        TapNotify("btnConfirm");
        Assert.True(Game.Wait(InHall, 30), "hall, not " + Game.Scene);
        Assert.Equal(guest, DataUser.Instance.uin);
    }

    [Fact]
    public void AgreementAtFirstStartBlocksTheBackKeyShowsThePagesAndIsRememberedOnOk()
    {
        Game.ToHall();
        BackToHallAsGuest();
        // As on a fresh install: nothing accepted yet.
        QWLib.Utility.SettingTool.DeleteKey("isAcceptAgreement");
        UpdatePanel update = Restart();
        Assert.True(Game.Wait(() => Game.Find<AgreementNotifyWindow>() != null, 20), "agreement asked");
        AgreementNotifyWindow ask = Game.Find<AgreementNotifyWindow>();
        Input.SimulateKeyDown(KeyCode.Escape);
        Game.Frames(2);
        // Escape while the agreement is asked neither raises the quit question nor closes the
        // agreement.
        Assert.False(NotifyShows(1043));
        Assert.NotNull(Game.Find<AgreementNotifyWindow>());

        // The service terms are pages kept by the stub under key 3006; the privacy pages are under
        // 3007.
        List<string> service = Game.Server.State.RulePages[3006];
        Game.Tap(ask, "window/Icon/btnShow/Text2");
        Assert.True(Game.Wait(() => Game.Find<AgreementWindow>() != null && Game.Child<Text>(Game.Find<AgreementWindow>(), "window/Page/TxtPage").text == "1/" + service.Count, 10), "service pages");
        AgreementWindow pages = Game.Find<AgreementWindow>();
        Assert.Equal(LanguageManager.getValueEx(10210000), Game.Child<Text>(pages, "window/Title/Name").text);
        Assert.Equal(service[0], Game.Child<Text>(pages, "window/Scroll View/Viewport/Content/QWText").text);
        Game.Tap(pages, "window/Page/BtnPrev");
        // Prev on the first page stays on page 1.
        Assert.Equal("1/" + service.Count, Game.Child<Text>(pages, "window/Page/TxtPage").text);
        Game.Tap(pages, "window/Page/BtnNext");
        Assert.Equal("2/" + service.Count, Game.Child<Text>(pages, "window/Page/TxtPage").text);
        Assert.Equal(service[1], Game.Child<Text>(pages, "window/Scroll View/Viewport/Content/QWText").text);
        Game.Tap(pages, "btnClose");
        Assert.True(Game.Wait(() => Game.Find<AgreementWindow>() == null, 5), "pages closed");

        Game.Tap(ask, "window/Icon/btnOK");
        Assert.True(Game.Wait(() => Game.Find<AgreementNotifyWindow>() == null, 5), "agreement closed");
        // Acceptance is saved as 1, which is what keeps the agreement from being asked again.
        Assert.Equal(1, QWLib.Utility.SettingTool.ReadInt("isAcceptAgreement", 0));

        // The privacy link under the enter button.
        List<string> privacy = Game.Server.State.RulePages[3007];
        Game.Tap(update, "license/btnShow/Text4");
        Assert.True(Game.Wait(() => Game.Find<AgreementWindow>() != null && Game.Child<Text>(Game.Find<AgreementWindow>(), "window/Page/TxtPage").text == "1/" + privacy.Count, 10), "privacy pages");
        pages = Game.Find<AgreementWindow>();
        Assert.Equal(LanguageManager.getValueEx(10210001), Game.Child<Text>(pages, "window/Title/Name").text);
        Assert.Equal(privacy[0], Game.Child<Text>(pages, "window/Scroll View/Viewport/Content/QWText").text);
        Game.Tap(pages, "btnClose");
        Assert.True(Game.Wait(() => Game.Find<AgreementWindow>() == null, 5), "privacy closed");

        // The enter button becomes active once the agreement is accepted and the update check has
        // finished.
        Assert.True(Game.Wait(() => Game.Active(update, "EnterGame"), 10), "EnterGame");
        Game.Tap(update, "EnterGame");
        Assert.True(Game.Wait(InHall, 20), "hall, not " + Game.Scene);
        Game.Frames(5);
        // The hall may raise a start pop-up after entering, which is closed here.
        DismissNotify();
    }

    [Fact]
    public void RealNameNoticeAtStartChecksNameAndIdBeforeLettingThePlayerIn()
    {
        Game.ToHall();
        BackToHallAsGuest();
        // The switch is set in the state only; the restart below fetches the switches again with
        // its update check.
        lock (Game.Server.State.Lock) Game.Server.State.Switches[3503] = 1;
        try
        {
            // A saved 0 makes the real-name notice appear at start.
            QWLib.Utility.SettingTool.Save("RealName_Notify", 0);
            UpdatePanel update = Restart();
            Assert.True(Game.Wait(() => Game.Find<RealNameNotifyPanel>() != null, 20), "real-name notice");
            RealNameNotifyPanel w = Game.Find<RealNameNotifyPanel>();

            // A two-letter name is refused before the id is looked at.
            Fill(w, "window/Name", "ab");
            Fill(w, "window/ID", "11010519491231002X");
            Game.Tap(w, "window/BtnComfirm");
            Assert.True(NotifyShows(10220013), "name refused");
            TapNotify("btnConfirm");

            Fill(w, "window/Name", "张三");
            Fill(w, "window/ID", "");
            Game.Tap(w, "window/BtnComfirm");
            Assert.True(NotifyShows(10220014), "id missing");
            TapNotify("btnConfirm");

            // A 13-character id is refused, while the 18-character one below is accepted.
            Fill(w, "window/ID", "1101051949123");
            Game.Tap(w, "window/BtnComfirm");
            Assert.True(NotifyShows(10220012), "id refused");
            TapNotify("btnConfirm");
            // A refused id keeps the notice open.
            Assert.NotNull(Game.Find<RealNameNotifyPanel>());

            Fill(w, "window/ID", "11010519491231002X");
            Game.Tap(w, "window/BtnComfirm");
            Assert.True(Game.Wait(() => Game.Find<RealNameNotifyPanel>() == null, 5), "notice closed");
            // Passing the check saves RealName_Notify as 1.
            Assert.Equal(1, QWLib.Utility.SettingTool.ReadInt("RealName_Notify", 0));
            Assert.True(Game.Wait(() => Game.Active(update, "EnterGame"), 10), "EnterGame");
            Game.Tap(update, "EnterGame");
            Assert.True(Game.Wait(InHall, 20), "hall, not " + Game.Scene);
        }
        finally
        {
            lock (Game.Server.State.Lock) Game.Server.State.Switches[3503] = 0;
        }
        Game.Frames(5);
        DismissNotify();
        // SetSwitch also pushes the off state and waits until the client reports it.
        SetSwitch(3503, 0);
    }

    [Fact]
    public void RegisterFromTheHallAdsJumpSendsACodeAndLogsTheNewAccountIn()
    {
        Game.ToHall();
        BackToHallAsGuest();
        State st = Game.Server.State;
        const string phone = "13700137012";
        // The stub's ad content is saved, so the finally block can put it back.
        string content = st.AdContent;
        // The ad (it comes with the update check, so the client starts again) jumps to the register window.
        lock (st.Lock) { st.AdContent = "RegisterAccountWindow"; st.Switches[1503001] = 1; }
        try
        {
            StartAgain();
            Assert.True(Game.Wait(() => Game.Find<AdNotifyWindow>() != null && Game.Active(Game.Find<AdNotifyWindow>(), null), 10), "ad shown");
            Game.Tap(Game.Find<AdNotifyWindow>(), "window/Image");
            Assert.True(Game.Wait(() => Game.Find<RegisterAccountWindow>() != null, 5), "register window");
            RegisterAccountWindow w = Game.Find<RegisterAccountWindow>();
            Game.Tap(w, "window/BtnVerification");
            // Asking for a code with no phone typed raises a message without any server call.
            Assert.True(NotifyShows(10010053), "phone asked");
            TapNotify("btnConfirm");
            Fill(w, "window/Phone", phone);
            Game.Tap(w, "window/BtnVerification");
            Assert.True(Game.Wait(() => NotifyShows(10010021), 10), "code sent");
            TapNotify("btnConfirm");
            string code;
            lock (st.Lock) code = st.VerifyCodes[phone];
            Fill(w, "window/Verification", code);
            Fill(w, "window/Password", "newpass12");
            Fill(w, "window/PasswordConfirm", "newpass12");
            // The guest's uin is recorded, so the wait can tell that a different account is now
            // logged in.
            uint guest = DataUser.Instance.uin;
            Game.Tap(w, "window/BtnRegister");
            Assert.True(Game.Wait(() => InHall() && DataUser.Instance.uin != guest, 20), "logged in anew");
            Assert.Equal(st.FindByMobile(phone).Uin, DataUser.Instance.uin);
            Assert.Null(Game.Find<RegisterAccountWindow>());
            // The session goes on as the new account (no second key, no second login).
            Host.RunFor(2);
            Assert.True(InHall() && DataUser.Instance.uin == st.FindByMobile(phone).Uin, "still the new account in the hall");
        }
        finally
        {
            // The ad and its switch are put back before the guest login and restart, so the next
            // start shows no ad.
            lock (st.Lock) { st.AdContent = content; st.Switches[1503001] = 0; }
            Game.Server.PushSwitches();
            BackToHallAsGuest();
            // The second restart gives later tests a client started with the ad switched off.
            StartAgain();
        }
    }

    /// <summary>The client's restart, then EnterGame to the hall.</summary>
    static void StartAgain()
    {
        UpdatePanel update = Restart();
        Assert.True(Game.Wait(() => Game.Active(update, "EnterGame"), 20), "EnterGame");
        Game.Tap(update, "EnterGame");
        Assert.True(Game.Wait(InHall, 20), "hall, not " + Game.Scene);
        // A few frames let the hall finish arriving before the caller goes on.
        Game.Frames(5);
    }
}
