/*
 * Drives the hall's extra features end to end: customer service, bug reports, the more-games list
 * and H5 pages, and share from a web page. Each test sets or reads the test server's State (writes
 * under state.Lock where the test takes it), pushes switch changes to the client and waits for
 * DataSwitch to show them, then taps hall buttons and checks window texts against server values.
 * Open, Close and TakeMessage do the shared waiting: Open finds a window by type, Close taps a
 * button and waits for the window to go, and TakeMessage reads and dismisses the message box.
 * Several tests put changed switches, host values or server fields back in finally blocks so later
 * tests see the defaults.
 */
using System.Linq;
using GameServerStub;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Customer service, feedback, more games, H5 game and share, run from the hall.</summary>
public class HallExtraTests
{
    /// <summary>
    /// This is the server account matching the client's uin; Single throws unless exactly one
    /// matches.
    /// </summary>
    static Account Me => Game.Server.State.Accounts.Values.Single(a => a.Uin == QWData.DataUser.Instance.uin);

    /// <summary>
    /// Waits up to 10 seconds for a window of type T, lets three frames pass, then looks it up
    /// again, so callers get the live instance.
    /// </summary>
    static T Open<T>() where T : Component
    {
        Assert.True(Game.Wait(() => Game.Find<T>() != null, 10), typeof(T).Name + " opened");
        Game.Frames(3);
        return Game.Find<T>();
    }

    /// <summary>
    /// Taps the path, btnClose by default, then waits until no T is found, so a window that stays
    /// open fails with its type's name.
    /// </summary>
    static void Close<T>(T window, string path = "btnClose") where T : Component
    {
        Game.Tap(window, path);
        Assert.True(Game.Wait(() => Game.Find<T>() == null, 10), typeof(T).Name + " closed");
    }

    /// <summary>The message box's text, then closed with the button that is shown.</summary>
    static string TakeMessage()
    {
        // Waits for the box's window child to be active before its text is read.
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MessageNotify>(), "window"), 10), "message shown");
        MessageNotify box = Game.Find<MessageNotify>();
        string text = Game.Child<Text>(box, "window/TextInfo/context").text;
        // The buttons are tried in this order and only the first active one is tapped; if none is
        // active the box stays and the text is still returned.
        foreach (string b in new[] { "window/Icon/btnConfirm", "window/Icon/btnCancel", "window/Icon/btnOK" })
        {
            if (Game.Active(box, b))
            {
                Game.Tap(box, b);
                break;
            }
        }
        return text;
    }

    [Fact]
    public void ServiceButtonListsTheServiceContactsOfTheSwitchReply()
    {
        Game.ToHall();
        Game.Tap(Game.Find<HallButtonList>(), "btnService");
        ServiceWindow w = Open<ServiceWindow>();
        // The time label must equal the server's ServiceTime.
        Assert.Equal(Game.Server.State.ServiceTime, Game.Child<Text>(w, "window/timeText").text);
        Assert.True(Game.Wait(() => w.GetComponentsInChildren<ServiceItem>().Length > 0, 5), "service rows");
        // Single requires exactly one service row.
        ServiceItem row = w.GetComponentsInChildren<ServiceItem>().Single();
        string customer = Game.Server.State.Customer;
        // The contact is split at its first colon: the name keeps the part up to and including the
        // colon, the content the rest, so "Phone:555" gives "Phone:" and "555". Without a colon
        // IndexOf is -1, the name is empty and the content is the whole string.
        Assert.Equal(customer.Substring(0, customer.IndexOf(':') + 1), Game.Child<Text>(row, "name").text);
        Assert.Equal(customer.Substring(customer.IndexOf(':') + 1), Game.Child<Text>(row, "name/content").text);
        Close(w);
    }

    /// <summary>With SERVICE_ONLINE on, the service page opens in the Java side's web view (the host stand-in logs it).</summary>
    [Fact]
    public void ServiceOnlineOpensTheServicePageInTheWebView()
    {
        Game.ToHall();
        State state = Game.Server.State;
        var opened = new System.Collections.Generic.List<string>();
        // The log hook keeps what follows the 25-character prefix "Java: openServiceWebView " (5
        // for "Java:", a space, 18 for the call name and a space), so only the opened address is
        // stored.
        Application.LogCallback log = (text, trace, type) => { if (text.StartsWith("Java: openServiceWebView ")) opened.Add(text.Substring(25)); };
        // The switch is written under state.Lock, then pushed. The wait inside the try confirms
        // that the client sees it on.
        lock (state.Lock) state.Switches[(uint)SwitchDefine.SERVICE_ONLINE] = 1;
        Game.Server.PushSwitches();
        try
        {
            Assert.True(Game.Wait(() => QWData.DataSwitch.Instance.SwitchFlag(SwitchDefine.SERVICE_ONLINE), 10), "SERVICE_ONLINE on");
            // The hook is attached only after the switch is confirmed on, so only the tap's log is
            // caught; the finally block detaches it.
            Application.logMessageReceived += log;
            Game.Tap(Game.Find<HallButtonList>(), "btnService");
            Assert.True(Game.Wait(() => opened.Count > 0, 5), "service page opened");
            // Single fails if more than one open was logged. The address must carry the uin and
            // the nick escaped with Uri.EscapeDataString.
            Assert.Contains("uin=" + Me.Uin, opened.Single());
            Assert.Contains("nick=" + System.Uri.EscapeDataString(Me.Nick), opened.Single());
            // With the switch on, no in-game ServiceWindow opens.
            Assert.Null(Game.Find<ServiceWindow>());
        }
        finally
        {
            Application.logMessageReceived -= log;
            // The switch is turned off, pushed and waited for, so later service tests get the
            // window again.
            lock (state.Lock) state.Switches[(uint)SwitchDefine.SERVICE_ONLINE] = 0;
            Game.Server.PushSwitches();
            Assert.True(Game.Wait(() => !QWData.DataSwitch.Instance.SwitchFlag(SwitchDefine.SERVICE_ONLINE), 10), "SERVICE_ONLINE off again");
        }
    }

    [Fact]
    public void BugReportIsSentCountedAndListedInTheNotes()
    {
        Game.ToHall();
        State state = Game.Server.State;
        // This uin's suggestions are removed so the count starts at 0.
        lock (state.Lock) state.Suggestions.Remove(Me.Uin);
        Game.Tap(Game.Find<HallButtonList>(), "btnBug");
        BugWindow w = Open<BugWindow>();
        // The count label is entry 10230002 formatted with the used count and the daily allowance:
        // 0 and SuggestPerDay here.
        string counts = string.Format(LanguageManager.getValueEx(10230002), 0, state.SuggestPerDay);
        Assert.True(Game.Wait(() => Game.Child<Text>(w, "window/NubText").text == counts, 10), "counts shown");

        InputField box = Game.Child<InputField>(w, "window/Proposal");
        // The text has spaces at both ends; the server is expected to store it trimmed.
        box.text = "  the gun jams after a room change  ";
        Game.Tap(w, "window/btnSendOut");
        // An emptied box is the sign that the send was accepted.
        Assert.True(Game.Wait(() => box.text.Length == 0, 10), "box cleared after the accepted send");
        Assert.Equal("the gun jams after a room change", state.Suggestions[Me.Uin].Single().Content);
        // After one send the label shows 1 used of the allowance.
        Assert.Equal(string.Format(LanguageManager.getValueEx(10230002), 1, state.SuggestPerDay), Game.Child<Text>(w, "window/NubText").text);
        Assert.Equal(LanguageManager.getValueEx(10230008), TakeMessage());

        Game.Tap(w, "window/btnNote");
        BugNoteWindow notes = Open<BugNoteWindow>();
        // Exactly one row is expected, since this uin's suggestions were cleared before the send.
        Assert.True(Game.Wait(() => notes.GetComponentsInChildren<BugNoteItem>().Length == 1, 10), "one note row");
        BugNoteItem row = notes.GetComponentInChildren<BugNoteItem>();
        // The row's time is the Date the server stored with the suggestion.
        Assert.Equal(state.Suggestions[Me.Uin].Single().Date, Game.Child<Text>(row, "Time").text);
        Assert.Equal(LanguageManager.getValueEx(10230005), Game.Child<Text>(row, "Text").text);
        Game.Tap(row, "btnView");
        // The detail panel opens inside the notes window and closes again with its own button.
        Assert.True(Game.Active(notes, "window/BugMyNotewindow"), "note detail shown");
        Assert.Equal("the gun jams after a room change", Game.Child<Text>(notes, "window/BugMyNotewindow/window/NoteView/QWText").text);
        Game.Tap(notes, "window/BugMyNotewindow/window/btnClose");
        Assert.False(Game.Active(notes, "window/BugMyNotewindow"));
        Close(notes);

        Game.Tap(w, "window/btnHelp");
        BugHelpWindow help = Open<BugHelpWindow>();
        Assert.Equal(LanguageManager.getValueEx(10230020), Game.Child<Text>(help, "window/TextView/Viewport/Content/QWText1").text);
        Close(help);
        Close(w);
    }

    [Fact]
    public void BugReportOfOnlySpacesIsRefusedWithoutARequest()
    {
        Game.ToHall();
        State state = Game.Server.State;
        // The count before the tap, zero when the uin has no list.
        int before = state.Suggestions.TryGetValue(Me.Uin, out var list) ? list.Count : 0;
        Game.Tap(Game.Find<HallButtonList>(), "btnBug");
        BugWindow w = Open<BugWindow>();
        Game.Child<InputField>(w, "window/Proposal").text = "   ";
        Game.Tap(w, "window/btnSendOut");
        Assert.Equal(LanguageManager.getValueEx(10230004), TakeMessage());
        // Ten frames give any request time to arrive before the count is compared; an unchanged
        // count shows nothing was stored.
        Game.Frames(10);
        Assert.Equal(before, state.Suggestions.TryGetValue(Me.Uin, out list) ? list.Count : 0);
        Close(w);
    }

    [Fact]
    public void BugReportSendIsOffOnceTheDailyAllowanceIsUsed()
    {
        Game.ToHall();
        State state = Game.Server.State;
        // The uin is given SuggestPerDay suggestions dated now, so the day's allowance is used up
        // before the window opens.
        lock (state.Lock)
            state.Suggestions[Me.Uin] = Enumerable.Range(0, (int)state.SuggestPerDay)
                .Select(i => new Suggestion { Date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Content = "s" + i }).ToList();
        try
        {
            Game.Tap(Game.Find<HallButtonList>(), "btnBug");
            BugWindow w = Open<BugWindow>();
            // Both format arguments are the allowance, so with an allowance of 5 the label shows 5
            // used of 5.
            string counts = string.Format(LanguageManager.getValueEx(10230002), state.SuggestPerDay, state.SuggestPerDay);
            Assert.True(Game.Wait(() => Game.Child<Text>(w, "window/NubText").text == counts, 10), "counts shown");
            // With the allowance used up, the send button is not interactable.
            Assert.False(Game.Child<Button>(w, "window/btnSendOut").interactable);
            Close(w);
        }
        finally
        {
            // The filled list is removed so later tests start without it.
            lock (state.Lock) state.Suggestions.Remove(Me.Uin);
        }
    }

    /// <summary>The more-games tile of the room list (MORE_GAME on) lists the server's games; the H5 game's
    /// tile enters through FuncJump "200|H5GameWindow|url", which loads the page in the web view.</summary>
    [Fact]
    public void MoreGamesListOpensTheH5GameInTheWebView()
    {
        Game.ToHall();
        // The fifth room tile opens the more-games list.
        Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem5/room");
        ExtraGameWindow w = Open<ExtraGameWindow>();
        Assert.True(Game.Wait(() => w.GetComponentsInChildren<ExtraGameSpecialRoomItem>().Length > 0, 10), "H5 fishing tile");
        Game.Frames(3);
        // A null path taps the component's own object: the first tile whose name starts with
        // Room_FishingItem.
        Game.Tap(w.GetComponentsInChildren<ExtraGameSpecialRoomItem>().First(i => i.name.StartsWith("Room_FishingItem")), null);
        H5GameWindow h5 = Open<H5GameWindow>();
        // The list window is gone once the H5 window opens.
        Assert.Null(Game.Find<ExtraGameWindow>());
        UniWebView view = h5.GetComponentInChildren<UniWebView>();
        // The page address is built from the server's HTTP port plus a fixed path and query.
        Assert.Equal("http://127.0.0.1:" + Game.Server.HttpPort + "/h5/fishing.html?isUniwebview=true&notchScreen=no", view.Url);
        Assert.True(view.Visible);
        Close(h5);
    }

    /// <summary>With MORE_GAME off the same tile opens the other window, ExtraGame2Window.</summary>
    [Fact]
    public void MoreGamesTileOpensTheSecondListWhenMoreGameIsOff()
    {
        Game.ToHall();
        State state = Game.Server.State;
        // The switch is set off under the lock, pushed, and waited for before the tile is tapped.
        lock (state.Lock) state.Switches[(uint)SwitchDefine.MORE_GAME] = 0;
        Game.Server.PushSwitches();
        try
        {
            Assert.True(Game.Wait(() => !QWData.DataSwitch.Instance.SwitchFlag(SwitchDefine.MORE_GAME), 10), "MORE_GAME off");
            Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem5/room");
            Close(Open<ExtraGame2Window>());
            Assert.Null(Game.Find<ExtraGameWindow>());
        }
        finally
        {
            // The switch is set back on and waited for, so later more-games tests get the first
            // list.
            lock (state.Lock) state.Switches[(uint)SwitchDefine.MORE_GAME] = 1;
            Game.Server.PushSwitches();
            Assert.True(Game.Wait(() => QWData.DataSwitch.Instance.SwitchFlag(SwitchDefine.MORE_GAME), 10), "MORE_GAME on again");
        }
    }

    [Fact]
    public void MoreGamesRefusesAGameWhoseCoinConditionIsNotMet()
    {
        Game.ToHall();
        // The only extra game of Type 1; Single throws if there is none or several. Its condition
        // is kept and restored in the finally block.
        ExtraGame fishing = Game.Server.State.ExtraGames.Single(g => g.Type == 1);
        uint condition = fishing.ConditionCoin;
        // The condition is one coin above the purse, so the check fails by exactly one.
        fishing.ConditionCoin = Me.Coin + 1;
        try
        {
            Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem5/room");
            ExtraGameWindow w = Open<ExtraGameWindow>();
            Assert.True(Game.Wait(() => w.GetComponentsInChildren<ExtraGameSpecialRoomItem>().Length > 0, 10), "H5 fishing tile");
            Game.Frames(3);
            Game.Tap(w.GetComponentsInChildren<ExtraGameSpecialRoomItem>().First(i => i.name.StartsWith("Room_FishingItem")), null);
            // The refusal is the message of entry 2053, and no H5 window opens.
            Assert.Equal(LanguageManager.getValueEx(2053), TakeMessage());
            Assert.Null(Game.Find<H5GameWindow>());
            Close(w);
        }
        finally
        {
            fishing.ConditionCoin = condition;
        }
    }

    /// <summary>The hall's OnBtnFishingClick (no button is wired to it) calls H5GameManager.ReqFishingCond:
    /// the condition prompt, OK, then the fishing page in H5GameWindow.</summary>
    [Fact]
    public void H5FishingConditionPromptLeadsToTheFishingPage()
    {
        Game.ToHall();
        // The manager's request is called directly, in place of a button tap.
        MonoManagerBase<H5GameManager, IH5GameManager>.Instance.ReqFishingCond();
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MessageNotify>(), "window/Icon/btnOK"), 10), "prompt");
        Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnOK");
        H5GameWindow h5 = Open<H5GameWindow>();
        UniWebView view = h5.GetComponentInChildren<UniWebView>();
        // This page address carries the player's uin as its query.
        Assert.Equal("http://127.0.0.1:" + Game.Server.HttpPort + "/h5/fishing.html?uin=" + Me.Uin, view.Url);
        // Opened without a close button: the page's own exit message closes it.
        view.PageSends("uniwebview://onExit");
        Assert.True(Game.Wait(() => Game.Find<H5GameWindow>() == null, 10), "H5GameWindow closed");
    }

    /// <summary>The share of a web page (JS bridge "share", as the Java web view calls CallByJS) first wants a
    /// verified phone: without one bound it asks to bind one (cancelled here, then bound from the user info, which
    /// verifies it), with one unverified it opens the verification; then it wants WeChat on the device. With WeChat
    /// there, it downloads the share picture (config ShareViewServer), hands it to WeChat and takes the wait down.</summary>
    [Fact]
    public void ShareFromThePageWantsAVerifiedPhoneAndWeChat()
    {
        Game.ToHall();
        // The manager is cast to Component to reach its GameObject for SendMessage.
        Component browser = MonoManagerBase<BrowersManager, IBrowersManager>.Instance as Component;
        // The JSON the page sends: a share action with shareType 0 and selType 0.
        string share = "{\"action\":\"share\",\"params\":{\"shareType\":0,\"selType\":0}}";
        // The branch depends on the phone state left by earlier tests: no phone, a bound but
        // unverified phone, or neither when the phone is already verified.
        if (QWData.DataUser.Instance.mobile.Length == 0)
        {
            browser.gameObject.SendMessage("CallByJS", share);
            Assert.Equal(LanguageManager.getValueEx(180712001), TakeMessage());
            Game.Frames(3);
            Assert.Null(Game.Find<BindPhoneWindow>());
            AccountTests.BindPhoneOnce();
        }
        else if (!ShareManager.Instance.IsVerifyPhone)
        {
            browser.gameObject.SendMessage("CallByJS", share);
            PhoneVerificationWindow w = Open<PhoneVerificationWindow>();
            Assert.Equal(QWData.DataUser.Instance.mobile, Game.Child<Text>(w, "window/Phone/Text").text);
            Close(w);
            // Bound before this login: the verification's code check (ShareManager.ShareBindPhone) has no
            // body, so the phone is taken as verified, as its binding made it.
            ShareManager.Instance.IsVerifyPhone = true;
        }
        // The host's value is saved, set to "false" for the first share, and put back in the
        // finally block.
        string installed = HostBridge.AndroidHost.Get("wechat_installed");
        HostBridge.AndroidHost.Set("wechat_installed", "false");
        try
        {
            browser.gameObject.SendMessage("CallByJS", share);
            string toast = LanguageManager.getValueEx(10500045);
            // The toast is matched by text, with inactive Text children included by the true
            // argument.
            Assert.True(Game.Wait(() => UnityEngine.Object.FindObjectsOfType<TipItemToast>().Any(t => t.GetComponentsInChildren<Text>(true).Any(x => x.text == toast)), 5), "not-installed toast");
        }
        finally
        {
            HostBridge.AndroidHost.Set("wechat_installed", installed);
        }
        // An old picture is deleted first, so File.Exists passes only for one written by this
        // share.
        string sent = Path.Combine(Application.persistentDataPath, "WeChat", "ShareImage.png");
        if (File.Exists(sent)) File.Delete(sent);
        browser.gameObject.SendMessage("CallByJS", share);
        Assert.True(Game.Wait(() => File.Exists(sent), 20), "picture handed to WeChat");
        // Only the first four bytes are compared, against the expected image header.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(sent).Take(4));
        // The wait window must be taken down after the hand-over.
        Assert.True(Game.Wait(() => Game.Find<WaitWindow>() == null, 5), "wait window down");
    }

    /// <summary>ShareTaskDescWindow has no in-code opener: it is opened through WindowManager as registered.
    /// Unlocking the share task leads to binding a phone, or to verifying the bound one.</summary>
    [Fact]
    public void ShareTaskUnlockLeadsToThePhoneWindows()
    {
        Game.ToHall();
        // Server string 180802001 is set under the lock so the window's description has a known
        // text to compare.
        lock (Game.Server.State.Lock) Game.Server.State.ServerStrings[180802001] = "Share the game to unlock the task";
        // The window is opened through WindowManager.
        WindowManager.AddWindow<ShareTaskDescWindow>(CreateWinMode.CloseCurWin, true, true);
        ShareTaskDescWindow task = Open<ShareTaskDescWindow>();
        Assert.True(Game.Wait(() => Game.Child<Text>(task, "window/Main/Desc").text == "Share the game to unlock the task", 10), "task text from the server");
        Game.Tap(task, "window/Main/BtnUnLock");
        // Unlock leads to the bind window when no phone is set, closed with its cancel button, and
        // otherwise to the verification window.
        if (QWData.DataUser.Instance.mobile.Length == 0)
            Close(Open<BindPhoneWindow>(), "window/btnCancel");
        else
            Close(Open<PhoneVerificationWindow>());
        // The task window is no longer open once the phone window is closed.
        Assert.Null(Game.Find<ShareTaskDescWindow>());
    }
}
