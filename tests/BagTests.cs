/*
 * Drives the running game client against an in-process stub server to check the backpack, torpedo,
 * drift bottle, coin exchange and item compound flows from start to finish. Each test seeds server
 * state through Game.Server.State, with item counts set by Own and balances by Purse, and pushes
 * that state to the client. It then works the UI by tapping named child paths and waiting on
 * client data or visible text. Helpers read private fields by reflection to find the toasts on
 * screen and the cell bound to an item. Results are checked on both sides, as server counts and
 * balances and as the values pushed to the client.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 31 (backpack), 32 (torpedo), 33 (drift bottle) and 36 (exchange coins).</summary>
public class BagTests
{
    /// <summary>
    /// Looks up the logged-in player in the stub server's state by the uin the client holds, so
    /// server-side changes made here land on the same account the client shows.
    /// </summary>
    static Account Me() => Game.Server.State.Find(DataModule<DataUser>.Instance.uin);

    /// <summary>Sets the count of an item on the server and tells the client, as the server does at login.</summary>
    static void Own(uint id, uint num)
    {
        Account me = Me();
        // AddItem takes a signed change, not a total: the wanted count minus the current one,
        // widened to long so a drop works. For example, holding 5 and asking for 3 adds -2, and
        // asking for 0 removes them all.
        Game.Server.State.AddItem(me, id, (long)num - Game.Server.State.ItemCount(me, id));
        Game.Server.PushBag(me);
        // Waits until the client's bag model shows the exact count; the ?. keeps the wait polling
        // while the item has no model yet instead of throwing.
        Assert.True(Game.Wait(() => DataBackpack.Instance.GetBackpackItemInfoModelByItemId(id)?.itemNum == num), "bag count of " + id);
    }

    /// <summary>
    /// Resolved once and reused by every Toasts call; it reads the private _strMsg field of each
    /// toast.
    /// </summary>
    static readonly FieldInfo s_toastMsg = typeof(TipItemBase).GetField("_strMsg", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Lists the message of each TipItemToast Unity finds; FindObjectsOfType skips inactive
    /// objects, so a toast that has been hidden no longer counts.
    /// </summary>
    internal static List<string> Toasts() =>
        UnityEngine.Object.FindObjectsOfType<TipItemToast>().Select(t => (string)s_toastMsg.GetValue(t)).ToList();

    /// <summary>
    /// Compares against the localised string for the key, so checks hold whatever the language
    /// table says. It polls once, so callers wrap it in Game.Wait when the toast follows a server
    /// answer.
    /// </summary>
    static bool Toasted(int key) => Toasts().Contains(LanguageManager.getValueEx(key));

    /// <summary>
    /// Taps the button under root and waits until a window of type T exists and is active in the
    /// hierarchy. It then lets three frames pass, so the window's setup has run before the caller
    /// reads its children.
    /// </summary>
    static T Open<T>(Component root, string button) where T : WindowBase
    {
        Game.Tap(root, button);
        T w = null;
        // The assignment inside the lambda keeps the found window for the return, and the
        // activeInHierarchy check also covers a window object that exists but is still hidden.
        Assert.True(Game.Wait(() => (w = Game.Find<T>()) != null && w.gameObject.activeInHierarchy), typeof(T).Name + " opened");
        Game.Frames(3);
        return w;
    }

    static void Close(WindowBase w)
    {
        Game.Tap(w, "btnClose");
        Game.Frames(3);
        // w == null uses Unity's overloaded equality, so it holds for a destroyed window as well
        // as an unset one; a window that is only hidden passes through the second check.
        Assert.True(w == null || !w.gameObject.activeInHierarchy, w?.GetType().Name + " closed");
    }

    /// <summary>Closes the message box the code showed, with its confirm (or OK) button.</summary>
    static string TakeNotify()
    {
        MessageNotify m = Game.Find<MessageNotify>();
        Assert.True(Game.Active(m, "window"), "message box shown");
        // The text is read before any button is tapped so the caller can compare it with the
        // expected message.
        string text = Game.Child<Text>(m, "window/TextInfo/context").text;
        // Presses confirm when the box shows it and OK otherwise, so one helper closes both the
        // two-button and one-button forms.
        Game.Tap(m, Game.Active(m, "window/Icon/btnConfirm") ? "window/Icon/btnConfirm" : "window/Icon/btnOK");
        return text;
    }

    [Fact]
    public void BagListsItemsShowsDetailAndSells()
    {
        Game.ToHall();
        Account me = Me();
        // Seeds 3 torpedoes and one 8000001 item; the second is zeroed later to show that a
        // used-up item keeps its cell.
        Own(4000002, 3);
        Own(8000001, 1);
        // Taken before the sale so the gain can be checked exactly as coin + 10000.
        uint coin = me.Coin;

        BackpackWindow bag = Open<BackpackWindow>(Game.Find<HallButtonList>(), "btnBag");
        Toggle equip = Game.Child<Toggle>(bag, "window/ToggleGroup/ToggEquip");
        equip.isOn = true;
        Game.Frames(3);
        Game.Child<Toggle>(bag, "window/ToggleGroup/ToggProp").isOn = true;
        Game.Frames(3);
        // Turning the prop tab on must turn the equip tab off, so the tabs behave as one group.
        Assert.False(equip.isOn, "one tab on");
        BackpackPanel panel = Game.Child<BackpackPanel>(bag, "window/Backpack");
        Assert.False(Game.Active(panel, "NoDataTips"));
        // The first cell alone starts selected, however many cells follow it.
        BackpackItemCell[] on = UnityEngine.Object.FindObjectsOfType<BackpackItemCell>().Where(c => c.GetComponent<Toggle>().isOn).ToArray();
        Assert.Single(on);
        // The selected cell's parent is its table slot, so sibling index 0 means the first slot.
        Assert.Equal(0, on[0].transform.parent.GetSiblingIndex());
        BackpackItemCell cell = null;
        // Cells are found by the item id in their private model, not by position, because their
        // order follows the bag's contents.
        Assert.True(Game.Wait(() => (cell = Cell<BackpackItemCell>(4000002, "_cellModel")) != null), "torpedo cell shown");
        // An owned item's icon keeps the prefab's colour; one used up to 0 stays listed, greyed.
        Assert.Equal(Color.white, Game.Child<Image>(cell, "ItemIcon").color);
        Own(8000001, 0);
        BackpackItemCell used = null;
        Assert.True(Game.Wait(() => (used = Cell<BackpackItemCell>(8000001, "_cellModel")) != null), "used-up lock still shown");
        Assert.Equal(Color.gray, Game.Child<Image>(used, "ItemIcon").color);
        // Looked up again after the push instead of reusing the earlier reference.
        Assert.True(Game.Wait(() => (cell = Cell<BackpackItemCell>(4000002, "_cellModel")) != null), "torpedo cell shown again");
        // Setting isOn from code raises the toggle's onValueChanged, and that selects the item for
        // the detail panel.
        cell.GetComponent<Toggle>().isOn = true;
        Assert.True(Game.Wait(() => Game.Child<Text>(panel, "ItemInfo/Describe").text == "Blows up the fish around it."), "detail of the torpedo");
        Assert.Equal("Bronze torpedo", Game.Child<Text>(panel, "ItemInfo/Name").text);
        Assert.Equal("3", Game.Child<Text>(panel, "ItemInfo/Number/Num").text);
        Assert.True(Game.Active(panel, "ItemInfo/ButtonGroup/btnSell"));
        Assert.False(Game.Active(panel, "ItemInfo/ButtonGroup/btnBuy"));

        // Sell two: a count of 0 is refused first, then the sale is confirmed.
        BackpackItemTradingWindow trade = Open<BackpackItemTradingWindow>(panel, "ItemInfo/ButtonGroup/btnSell");
        // Trading at the starting count is refused with a message box, and TakeNotify closes it.
        Game.Tap(trade, "window/BtnTrading");
        Assert.Equal(LanguageManager.getValueEx(10190015), TakeNotify());
        Game.Tap(trade, "window/TradingInfo/BtnAdd");
        Game.Tap(trade, "window/TradingInfo/BtnAdd");
        // Two adds give a count of 2, and the shown value of 10000 puts the torpedo's sale price
        // at 5000 each.
        Assert.Equal("10000", Game.Child<Text>(trade, "window/TradingInfo/Value/Text").text);
        Game.Tap(trade, "window/BtnTrading");
        // Unlike the refusal, the sale asks for confirmation: the text is checked and the OK
        // button is pressed by path.
        MessageNotify m = Game.Find<MessageNotify>();
        Assert.Equal(LanguageManager.getValueEx(10190002), Game.Child<Text>(m, "window/TextInfo/context").text);
        Game.Tap(m, "window/Icon/btnOK");
        Assert.True(Game.Wait(() => Toasted(10180082)), "sold");
        // 3 owned minus 2 sold leaves 1 on the server, and the coin rises by the 10000 shown.
        Assert.Equal(1u, Game.Server.State.ItemCount(me, 4000002));
        Assert.Equal(coin + 10000, me.Coin);
        Assert.True(Game.Wait(() => Game.Child<Text>(panel, "ItemInfo/Number/Num").text == "1"), "count pushed");
        // The trading window must be gone or hidden once the sale completes.
        Assert.False(trade != null && trade.gameObject.activeInHierarchy);

        Close(bag);
    }

    /// <summary>
    /// Finds the first active component of type T whose private field holds a BackpackItemCellModel
    /// for itemId. It returns null until such a cell exists, which suits polling inside Game.Wait.
    /// </summary>
    static T Cell<T>(uint itemId, string field) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c =>
        {
            // The field is resolved on each call; a wrong field name makes GetField return null,
            // and the lambda then throws.
            object model = typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
            return model is BackpackItemCellModel m && m.backpackInfoModel.itemId == itemId;
        });

    static void Purse(uint coin, uint diamond, uint ticket)
    {
        Account me = Me();
        // All three balances change together under the state's lock, the same lock the tests take
        // for their other state edits.
        lock (Game.Server.State.Lock) { me.Coin = coin; me.Diamond = diamond; me.Ticket = ticket; }
        Game.Server.PushPurse(me);
        // DataUser holds the ticket balance as lottery; all three values must match before the
        // test goes on.
        Assert.True(Game.Wait(() => DataUser.Instance.coin == coin && DataUser.Instance.diamond == diamond && DataUser.Instance.lottery == ticket), "purse");
    }

    [Fact]
    public void BagBuysAnItemWithDiamonds()
    {
        Game.ToHall();
        Account me = Me();
        Own(8000001, 1);
        // One lock item and exactly 5 diamonds, with coin and tickets left as they are, fix the
        // buy limit checked below.
        Purse(me.Coin, 5, me.Ticket);

        BackpackWindow bag = Open<BackpackWindow>(Game.Find<HallButtonList>(), "btnBag");
        Game.Child<Toggle>(bag, "window/ToggleGroup/ToggProp").isOn = true;
        BackpackItemCell cell = null;
        Assert.True(Game.Wait(() => (cell = Cell<BackpackItemCell>(8000001, "_cellModel")) != null), "lock cell shown");
        cell.GetComponent<Toggle>().isOn = true;
        BackpackPanel panel = Game.Child<BackpackPanel>(bag, "window/Backpack");
        // For this item the panel offers buying and not selling, the reverse of the torpedo.
        Assert.True(Game.Wait(() => Game.Active(panel, "ItemInfo/ButtonGroup/btnBuy") && !Game.Active(panel, "ItemInfo/ButtonGroup/btnSell")), "buy offered, no sale");

        // 5 diamonds at 2 each: at most 2; a third add stays at 2.
        BackpackItemTradingWindow trade = Open<BackpackItemTradingWindow>(panel, "ItemInfo/ButtonGroup/btnBuy");
        for (int i = 0; i < 3; i++)
            Game.Tap(trade, "window/TradingInfo/BtnAdd");
        Assert.Equal("2", Game.Child<Text>(trade, "window/ItemInfo/Num/Text").text);
        Assert.Equal("4", Game.Child<Text>(trade, "window/TradingInfo/Value/Text").text);
        Game.Tap(trade, "window/BtnTrading");
        Assert.True(Game.Wait(() => Toasted(2068)), "bought");
        // 1 owned plus 2 bought is 3 on the server, and 5 diamonds less the 4 spent leaves 1.
        Assert.Equal(3u, Game.Server.State.ItemCount(me, 8000001));
        Assert.Equal(1u, me.Diamond);
        Assert.True(Game.Wait(() => Game.Child<Text>(panel, "ItemInfo/Number/Num").text == "3" && DataUser.Instance.diamond == 1), "count and purse pushed");
        // The trading window closes after a successful buy.
        Assert.False(trade != null && trade.gameObject.activeInHierarchy);

        Close(bag);
    }

    [Fact]
    public void UsingAGoldBarJumpsToTheCoinExchangeWhichBuysCoinsWithTickets()
    {
        // ExchangeCoinWindow has no opener in the code: an item's funcPtr ("200|ExchangeCoinWindow") reaches it
        // through FuncJumpManager when the bag's use button is pressed.
        Game.ToHall();
        Account me = Me();
        Own(1000000, 1);
        // Coin is set to 1000 and tickets to 25 so the exchange results can be worked out exactly.
        Purse(1000, me.Diamond, 25);

        BackpackWindow bag = Open<BackpackWindow>(Game.Find<HallButtonList>(), "btnBag");
        Game.Child<Toggle>(bag, "window/ToggleGroup/ToggProp").isOn = true;
        BackpackItemCell cell = null;
        Assert.True(Game.Wait(() => (cell = Cell<BackpackItemCell>(1000000, "_cellModel")) != null), "gold bar cell shown");
        cell.GetComponent<Toggle>().isOn = true;
        BackpackPanel panel = Game.Child<BackpackPanel>(bag, "window/Backpack");
        Assert.True(Game.Wait(() => Game.Active(panel, "ItemInfo/ButtonGroup/btnUse")), "use offered");

        ExchangeCoinWindow ex = Open<ExchangeCoinWindow>(panel, "ItemInfo/ButtonGroup/btnUse");
        // The jump leaves the bag hidden or destroyed when the exchange window opens.
        Assert.False(bag != null && bag.gameObject.activeInHierarchy);
        Assert.True(Game.Wait(() => Game.Child<Text>(ex, "window/CoinInfo/Title").text == "Gold bar"), "item info");
        // The shown price of 10 tickets per exchange makes 25 tickets buy 2, with 5 left over.
        Assert.Equal("10", Game.Child<Text>(ex, "window/CoinInfo/Price/Text").text);
        Assert.Equal("25", Game.Child<Text>(ex, "window/Lottery/MyLottery").text);

        // Not a number: refused; then three adds stop at what 25 tickets buy (2).
        InputField num = Game.Child<InputField>(ex, "window/Exchange/Exchange/ExchangeNum");
        num.text = "abc";
        // Setting text from code does not raise onEndEdit, so it is invoked by hand to run the
        // window's check of the input.
        num.onEndEdit.Invoke(num.text);
        Assert.Equal(LanguageManager.getValueEx(10150077), TakeNotify());
        for (int i = 0; i < 3; i++)
            Game.Tap(ex, "window/Exchange/Exchange/BtnAdd");
        Assert.Equal("2", num.text);
        Game.Tap(ex, "window/Exchange/Exchange/BtnExchange");
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MessageNotify>(), "window")), "answer shown");
        Assert.Equal(LanguageManager.getValueEx(10150026), TakeNotify());
        // 25 - 2 × 10 leaves 5 tickets, and the coin going from 1000 to 21000 means each exchange
        // gives 10000 coins.
        Assert.Equal(5u, me.Ticket);
        Assert.Equal(21000u, me.Coin);
        Assert.False(ex != null && ex.gameObject.activeInHierarchy);
    }

    static Account Friend()
    {
        // Adds a second account to the stub server to receive gifts; the gift test removes it
        // again at its end.
        return Game.Server.State.Create(1, "bag-friend", "bag-friend");
    }

    /// <summary>
    /// Sets an input field's text and raises onEndEdit with it, since assigning text does not raise
    /// that event. It then gives two frames for the handlers to update the UI.
    /// </summary>
    static void Type(Component root, string path, string text)
    {
        InputField f = Game.Child<InputField>(root, path);
        f.text = text;
        f.onEndEdit.Invoke(text);
        Game.Frames(2);
    }

    [Fact]
    public void TorpedoSetsAGiftPasswordGivesToAPlayerAndListsTheGift()
    {
        Game.ToHall();
        Account me = Me(), friend = Friend();
        Own(4000002, 5);
        // Read before giving, so the gain is checked as a difference whatever the friend already
        // held.
        uint friendHad = Game.Server.State.ItemCount(friend, 4000002);

        TorpedoWindow w = Open<TorpedoWindow>(Game.Find<HallButtonList>(), "btnBarbette");

        // Gift password (its tab): 6 to the field's limit, typed twice.
        ActivitiesTests.TapTabs(w, "window/ToggGroup", "ToggPwd");
        Transform pwd = w.transform.Find("window/TorpedoGivePwd");
        Type(pwd, "OldPwd", "000000");
        Type(pwd, "NewPwd", "123456");
        // The confirmation differs from the new password by one character, so the first try is
        // refused with a message box.
        Type(pwd, "NewPwdComfirm", "123457");
        Game.Tap(pwd, "BtnModify");
        Assert.Equal(LanguageManager.getValueEx(10010004), TakeNotify());
        Type(pwd, "NewPwdComfirm", "123456");
        Game.Tap(pwd, "BtnModify");
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MessageNotify>(), "window")), "password answer");
        Assert.Equal(LanguageManager.getValueEx(10010010), TakeNotify());
        // The server keeps the gift password per uin, and reading it there shows the change
        // reached the server.
        Assert.Equal("123456", Game.Server.State.BankPasswords[me.Uin]);
        // A wrong old password is refused with the message of its code (UserInfoUpdateResultCodeType.OldPasswordErr).
        Type(pwd, "OldPwd", "000000");
        Type(pwd, "NewPwd", "654321");
        Type(pwd, "NewPwdComfirm", "654321");
        Game.Tap(pwd, "BtnModify");
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MessageNotify>(), "window")), "refusal");
        // The expected text is the localised string with the numeric code 4 appended by string
        // concatenation.
        Assert.Equal(LanguageManager.getValueEx(1026) + 4, TakeNotify());
        Assert.Equal("123456", Game.Server.State.BankPasswords[me.Uin]);

        // Give 2 to the friend: the id finds the nick, the check opens the confirm window, the password sends it.
        ActivitiesTests.TapTabs(w, "window/ToggGroup", "ToggGive");
        Transform give = w.transform.Find("window/TorpedoGive");
        Assert.True(Game.Wait(() => Game.Child<Text>(give, "GiveInfo/SelTorpedoInfo/Name").text == "Bronze torpedo"), "torpedo selected");
        Game.Tap(give, "GiveInfo/BtnGive");
        // Checked once, right after the tap: giving with no receiver id typed yet raises a toast
        // at once.
        Assert.True(Toasted(10180074), "no receiver yet");
        Type(give, "GiveInfo/GiveID/InputID", friend.Uin.ToString());
        Assert.True(Game.Wait(() => Game.Active(give, "GiveInfo/GiveID/BtnNick")), "receiver found");
        // The nick button's text is the localised prefix joined directly to the friend's nick.
        Assert.Equal(LanguageManager.getValueEx(10180068) + friend.Nick, Game.Child<QWButton>(give, "GiveInfo/GiveID/BtnNick").Text.text);
        Type(give, "GiveInfo/GiveNum/Num", "2");
        // 2 torpedoes at 5000 each, shown with a thousands separator as 10,000.
        Assert.Equal("10,000", Game.Child<Text>(give, "GiveInfo/Value/Value").text);
        // A guest that can still bind a phone is sent to bind one first (cancelled here).
        string mobile = DataUser.Instance.mobile;
        // Which path runs depends on whether the client already holds a mobile number when the
        // test starts.
        if (string.IsNullOrEmpty(mobile))
        {
            Game.Tap(give, "GiveInfo/BtnGive");
            MessageNotify m = Game.Find<MessageNotify>();
            Assert.Equal(LanguageManager.getValueEx(10180099), Game.Child<Text>(m, "window/TextInfo/context").text);
            Game.Tap(m, "window/Icon/btnCancel");
            Assert.False(Game.Active(m, "window"));
            // Binding a phone is job 21; here the client holds the bound number as that job leaves it.
            DataUser.Instance.mobile = "13800000000";
        }
        // The try covers the gift and its record, so the finally puts the client's mobile back,
        // empty or not, even when an assertion here fails.
        try
        {
        Game.Tap(give, "GiveInfo/BtnGive");
        TorpedoGiveConfirmWindow confirm = null;
        Assert.True(Game.Wait(() => (confirm = Game.Find<TorpedoGiveConfirmWindow>()) != null && confirm.gameObject.activeInHierarchy), "confirm window");
        Assert.Equal(friend.Nick, Game.Child<Text>(confirm, "window/BottomList/GiveNick/Content").text);
        Assert.Equal("2", Game.Child<Text>(confirm, "window/BottomList/GiveTorpedoCount/Content").text);
        // The password is set without onEndEdit; the confirm button reads it from the field.
        Game.Child<InputField>(confirm, "window/BottomList/InputPwd").text = "123456";
        Game.Tap(confirm, "window/BtnConfirm");
        Assert.True(Game.Wait(() => Toasted(10180100)), "given");
        // 5 owned less 2 given leaves 3, and the friend gains exactly 2 over what it had.
        Assert.Equal(3u, Game.Server.State.ItemCount(me, 4000002));
        Assert.Equal(friendHad + 2, Game.Server.State.ItemCount(friend, 4000002));
        Assert.True(Game.Wait(() => Game.Child<Text>(give, "GiveInfo/SelTorpedoInfo/Count").text == "3"), "count pushed");
        Assert.False(confirm != null && confirm.gameObject.activeInHierarchy);

        // The sent list shows the gift.
        ActivitiesTests.TapTabs(w, "window/ToggGroup", "ToggGiveRecord");
        Transform record = w.transform.Find("window/TorpedoGiveRecord");
        Toggle received = Game.Child<Toggle>(record, "ToggGroup/ToggReceived");
        received.isOn = true;
        // Turning the sent toggle on after the received one must turn the received one off and
        // hide its list.
        Game.Child<Toggle>(record, "ToggGroup/ToggSend").isOn = true;
        Assert.False(received.isOn, "one list at a time");
        Assert.False(Game.Active(record, "ReceivedView"), "the received list hidden");
        TorpedoGiveRecordCell row = null;
        Assert.True(Game.Wait(() => (row = UnityEngine.Object.FindObjectsOfType<TorpedoGiveRecordCell>().FirstOrDefault(r => Game.Child<Text>(r, "ID").text == "ID:" + friend.Uin)) != null), "gift listed");
        // The sent row shows the count as negative, -2, for torpedoes that left the bag.
        Assert.Equal("-2", Game.Child<Text>(row, "Count").text);
        Assert.Equal(friend.Nick, Game.Child<Text>(row, "Nick").text);
        }
        finally
        {
            DataUser.Instance.mobile = mobile;
        }

        // The gift rules window (its text is an operator string, empty on this server).
        ActivitiesTests.TapTabs(w, "window/ToggGroup", "ToggGive");
        // The help button opens the rules window, which is closed with its own close button.
        PointExplainWindow explain = Open<PointExplainWindow>(give, "GiveInfo/BtnHelp");
        Close(explain);

        Close(w);
        // Other tests expect the session's account alone on the server.
        lock (Game.Server.State.Lock) Game.Server.State.Accounts.Remove(friend.Uin);
    }

    [Fact]
    public void TorpedoSellsForCoins()
    {
        Game.ToHall();
        Account me = Me();
        Own(4000002, 4);
        uint coin = me.Coin;

        TorpedoWindow w = Open<TorpedoWindow>(Game.Find<HallButtonList>(), "btnBarbette");
        ActivitiesTests.TapTabs(w, "window/ToggGroup", "ToggSell");
        Transform sell = w.transform.Find("window/TorpedoSell");
        // The sell tab selects the torpedo and shows its owned count of 4 before anything is
        // typed.
        Assert.True(Game.Wait(() => Game.Child<Text>(sell, "SellInfo/SelTorpedoInfo/Count").text == "4"), "torpedo selected");
        Game.Tap(sell, "SellInfo/BtnSell");
        // Selling at the starting count is refused with a toast that appears at once.
        Assert.True(Toasted(10180012), "count 0 refused");
        // Host.RunFor advances the host by 1.5, and the toast is still shown after it; the next
        // wait, given a limit of 3, checks that it then disappears.
        Host.RunFor(1.5f);
        Assert.True(Toasted(10180012), "the toast stays up for its time");
        Assert.True(Game.Wait(() => !Toasted(10180012), 3), "then goes");
        InputField sellNum = Game.Child<InputField>(sell, "SellInfo/SellNum/Num");
        sellNum.text = "9";
        sellNum.onEndEdit.Invoke("9");
        // Typing 9 with 4 owned is refused, and the field is put back to the owned count.
        Assert.True(Toasted(10180011), "more than owned");
        Assert.Equal("4", Game.Child<InputField>(sell, "SellInfo/SellNum/Num").text);
        Game.Tap(sell, "SellInfo/SellNum/Sub");
        // One Sub brings the count from 4 to 3, and at 5000 each the value shows 15,000.
        Assert.Equal("15,000", Game.Child<Text>(sell, "SellInfo/GetMoney/Money").text);
        Game.Tap(sell, "SellInfo/BtnSell");
        Assert.True(Game.Wait(() => Toasted(10180082)), "sold");
        // 4 - 3 leaves 1 on the server, and the coin rises by 15000.
        Assert.Equal(1u, Game.Server.State.ItemCount(me, 4000002));
        Assert.Equal(coin + 15000, me.Coin);
        Assert.True(Game.Wait(() => Game.Child<Text>(sell, "SellInfo/SelTorpedoInfo/Count").text == "1"), "count pushed");

        Close(w);
    }

    /// <summary>Opens the drift bottle window from the hall; its make, pool and record panels are the prefab's.</summary>
    static DriftBottleWindow OpenDriftBottles(out Transform make, out Transform pool, out Transform record)
    {
        DriftBottleWindow w = Open<DriftBottleWindow>(Game.Find<HallButtonList>(), "btnDriftBottle");
        // Waits for the bottle rules data before handing back the panels, so callers act on a
        // window whose data has loaded.
        Assert.True(Game.Wait(() => DataDriftBottle.Instance.ConditionData != null), "bottle rules");
        make = w.transform.Find("window/MakePanel");
        pool = w.transform.Find("window/PoolPanel");
        record = w.transform.Find("window/RecordPanel");
        return w;
    }

    [Fact]
    public void DriftBottleMakesABottleChangesItsPasswordAndTakesItBack()
    {
        Game.ToHall();
        Account me = Me();
        Own(4000002, 5);
        DriftBottleWindow w = OpenDriftBottles(out Transform make, out Transform pool, out Transform record);

        // Pick the torpedo, 3 of them, a 4-character password (a 3-character one is refused).
        Game.Tap(make, "SelTorpedoInfo/BtnMoreProps");
        Game.Tap(make, "MorePropsList/Torpedo1");
        // Choosing the first entry of the torpedo list selects it and shows its owned count of 5.
        Assert.Equal("5", Game.Child<Text>(make, "SelTorpedoInfo/Count").text);
        Type(make, "GiveNum/Num", "3");
        // 3 torpedoes at 5000 each; this panel shows 15000 without a thousands separator, unlike
        // the torpedo window.
        Assert.Equal("15000", Game.Child<Text>(make, "Value/Value").text);
        Game.Child<InputField>(make, "GivePassword").text = "123";
        Game.Tap(make, "BtnDetermine");
        // The password field is set without onEndEdit; the determine button reads it and refuses a
        // 3-character value with a toast.
        Assert.True(Toasted(10280045), "3-character password refused");
        Game.Child<InputField>(make, "GivePassword").text = "1234";
        DriftBottleMakeConfirmWindow confirm = Open<DriftBottleMakeConfirmWindow>(make, "BtnDetermine");
        Assert.Equal("3", Game.Child<Text>(confirm, "window/BottomList/GiveTorpedoCount/Content").text);
        Game.Tap(confirm, "window/BtnConfirm");
        Assert.True(Game.Wait(() => Toasted(10280050)), "bottle made");
        // Single requires exactly one bottle of this player with status 0 on the server, and it is
        // the one just made.
        DriftBottle bottle = Game.Server.State.DriftBottles.Single(b => b.Owner == me.Uin && b.Status == 0);
        Assert.Equal(3u, bottle.Num);
        Assert.Equal("1234", bottle.Pwd);
        // 5 - 3 = 2 torpedoes remain in the bag.
        Assert.Equal(2u, Game.Server.State.ItemCount(me, 4000002));
        Assert.False(confirm != null && confirm.gameObject.activeInHierarchy);
        // A second bottle, of one torpedo, to take back after the first.
        Type(make, "GiveNum/Num", "1");
        Game.Child<InputField>(make, "GivePassword").text = "4321";
        Game.Tap(Open<DriftBottleMakeConfirmWindow>(make, "BtnDetermine"), "window/BtnConfirm");
        DriftBottle second = null;
        // The second bottle is told apart from the first by reference, since both belong to the
        // player and have status 0.
        Assert.True(Game.Wait(() => (second = Game.Server.State.DriftBottles.FirstOrDefault(b => b.Owner == me.Uin && b.Status == 0 && b != bottle)) != null), "second bottle made");

        // The record of made bottles: change the password, then take the bottle back.
        Game.Child<Toggle>(w, "window/ToggGroup/Toggrecord").isOn = true;
        // A null path makes Game.Active check the record panel itself.
        Assert.True(Game.Active(record, null), "record shown by its tab");
        Game.Child<Toggle>(record, "ToggGroup/ToggMyMake").isOn = true;
        DriftBottleRecordItem row = null;
        Assert.True(Game.Wait(() => (row = UnityEngine.Object.FindObjectsOfType<DriftBottleRecordItem>().FirstOrDefault(r => Game.Child<Text>(r, "ID").text == "ID:" + bottle.Id)) != null), "bottle listed");
        Assert.Equal("3", Game.Child<Text>(row, "Count").text);
        // The second row's window, closed unchanged, leaves the change below to the first row.
        DriftBottleRecordItem row2 = UnityEngine.Object.FindObjectsOfType<DriftBottleRecordItem>().Single(r => Game.Child<Text>(r, "ID").text == "ID:" + second.Id);
        Game.Tap(Open<DriftBottleChangePwdWinow>(row2, "btnCopy2"), "mask");
        Game.Frames(3);
        DriftBottleChangePwdWinow change = Open<DriftBottleChangePwdWinow>(row, "btnCopy2");
        Game.Child<InputField>(change, "window/NewPassword").text = "5678";
        Game.Tap(change, "window/BtnConfirm");
        Assert.True(Game.Wait(() => Toasted(10010010)), "password changed");
        Assert.Equal("5678", bottle.Pwd);
        // The password label is the localised format with the new password filled in.
        Assert.Equal(string.Format(LanguageManager.getValueEx(10280055), "5678"), Game.Child<Text>(row, "Password").text);
        // The second row's bound data still holds 4321, so the change reached only the first row.
        Assert.Equal("4321", ((RecordItemData)row2.transform.parent.GetComponent<UITableItemContainer>().data).pwd);
        Assert.False(change != null && change.gameObject.activeInHierarchy);
        Game.Tap(row, "btnOff");
        Assert.True(Game.Wait(() => Toasted(10280031)), "taken back");
        // Taking the bottle back sets its status to 2 and returns its 3 torpedoes: 1 + 3 = 4.
        Assert.Equal(2u, bottle.Status);
        Assert.Equal(4u, Game.Server.State.ItemCount(me, 4000002));
        Assert.Equal(LanguageManager.getValueEx(10280035), Game.Child<Text>(row, "State/Give").text);

        // Then the second: its answer is handled by its row alone, one toast.
        Assert.True(Game.Wait(() => !Toasted(10280031), 4), "first toast gone");
        Game.Tap(row2, "btnOff");
        Assert.True(Game.Wait(() => Toasted(10280031)), "second taken back");
        Game.Frames(3);
        // Exactly one toast on screen may carry this text, so the second answer was handled by one
        // row only.
        Assert.Single(Toasts(), LanguageManager.getValueEx(10280031));
        Assert.Equal(2u, second.Status);
        // 4 + 1 returns the last torpedo and brings the count back to 5.
        Assert.Equal(5u, Game.Server.State.ItemCount(me, 4000002));
        Assert.Equal(LanguageManager.getValueEx(10280035), Game.Child<Text>(row2, "State/Give").text);

        Close(w);
    }

    [Fact]
    public void DriftBottleOpensAnotherPlayersBottleWithItsPassword()
    {
        // A bottle of a kind the player never had: the bag knows it from the login's list, at 0.
        Game.ToHall();
        Account me = Me();
        State st = Game.Server.State;
        // The player starts with none of item 4000004, so the later count of 1 shows that the
        // bottle's contents arrived.
        Assert.Equal(0u, st.ItemCount(me, 4000004));
        // The bottle is placed directly in server state for another owner uin, with a fresh code
        // as its id and 4321 as its password.
        DriftBottle bottle = new DriftBottle { Id = st.NewCode(), Owner = 1, Pwd = "4321", ItemId = 4000004, Num = 1, Time = System.DateTimeOffset.Now.ToUnixTimeSeconds() };
        lock (st.Lock) st.DriftBottles.Add(bottle);
        DriftBottleWindow w = OpenDriftBottles(out Transform make, out Transform pool, out Transform record);

        // An unknown id is refused; the bottle's id shows it, the password window opens it.
        Game.Child<InputField>(pool, "BottleID").text = "000000";
        Game.Tap(pool, "BtnPickUp");
        // The id 000000 matches no bottle, and a toast says so.
        Assert.True(Game.Wait(() => Toasted(10280102)), "no such bottle");
        Game.Child<InputField>(pool, "BottleID").text = bottle.Id;
        System.Threading.Thread.Sleep(600); // the pick-up button takes one press per half second
        Game.Tap(pool, "BtnPickUp");
        Assert.True(Game.Wait(() => Game.Active(pool, "Receive/BtnOpen")), "bottle fished out");
        DriftBottlePwdWindow open = Open<DriftBottlePwdWindow>(pool, "Receive/BtnOpen");
        Assert.Equal("ID: " + bottle.Id, Game.Child<Text>(open, "window/ID").text);
        Game.Child<InputField>(open, "window/Code/GivePassword").text = "0000";
        Game.Tap(open, "window/BtnComfirm");
        Assert.True(Game.Wait(() => Toasted(10280101)), "wrong password");
        // After one wrong password the window shows the tries left, the server's MaxOpenErrors
        // less one.
        Assert.Equal(string.Format(LanguageManager.getValueEx(10280027), st.MaxOpenErrors - 1), Game.Child<Text>(open, "window/Text").text);
        Game.Child<InputField>(open, "window/Code/GivePassword").text = "4321";
        Game.Tap(open, "window/BtnComfirm");
        // The toast is the localised format filled with the item's name and the count 1.
        Assert.True(Game.Wait(() => Toasts().Contains(string.Format(LanguageManager.getValueEx(10280051), "Gold torpedo", 1))), "opened");
        Assert.Equal(1u, st.ItemCount(me, 4000004));
        Assert.True(Game.Wait(() => DataBackpack.Instance.GetBackpackItemInfoModelByItemId(4000004).itemNum == 1), "count pushed");
        // Opening sets the bottle's status to 1 and records this player as its opener.
        Assert.Equal(1u, bottle.Status);
        Assert.Equal(me.Uin, bottle.Opener);
        Assert.False(open != null && open.gameObject.activeInHierarchy);

        // Other tests start with no wrong tries.
        lock (st.Lock) st.BottleOpenErrors.Remove(me.Uin);
        Close(w);
    }

    [Fact]
    public void CompoundMakesASilverTorpedoFromTenBronzeOnes()
    {
        // No window offers compounding: PropsManager.ReqItemCompound has no caller in the UI, so it is called here.
        Game.ToHall();
        Account me = Me();
        Own(4000002, 12);
        Own(4000003, 1);
        ItemCompoundRequestInfo got = null;
        // The handler keeps the payload of the compound answer; it is registered before any
        // request so no answer can arrive unseen.
        OnEventFunc onDone = (id, p) => got = (ItemCompoundRequestInfo)p;
        EventSystem.Register(Event_UI.recvItemCompoundNotify, onDone);
        try
        {
            // A request for 2 would need 20 bronze and only 12 are owned; the test expects result
            // 3, and the later count of 2 bronze shows nothing was taken.
            PropsManager.Instance.ReqItemCompound(PropsType.TYPE_TORPEDO_5_ID, PropsType.TYPE_TORPEDO_50_ID, 2);
            Assert.True(Game.Wait(() => got != null), "answer");
            Assert.Equal(3, got.result);
            // Cleared so the next wait sees only the second answer.
            got = null;
            PropsManager.Instance.ReqItemCompound(PropsType.TYPE_TORPEDO_5_ID, PropsType.TYPE_TORPEDO_50_ID, 1);
            Assert.True(Game.Wait(() => got != null), "answer");
            Assert.Equal(0, got.result);
            Assert.Equal(4000003u, got.itemTypeId);
            Assert.True(Game.Wait(() => DataBackpack.Instance.GetBackpackItemInfoModelByItemId(4000002).itemNum == 2
                && DataBackpack.Instance.GetBackpackItemInfoModelByItemId(4000003).itemNum == 2), "counts pushed");
            // One compound takes 10 of the 12 bronze, leaving 2, and adds one silver to the 1
            // owned, making 2.
            Assert.Equal(2u, Game.Server.State.ItemCount(me, 4000003));
        }
        finally
        {
            // Unregistered in the finally so that a failed assertion does not leave the handler
            // attached for later tests.
            EventSystem.UnRegisterEvent(Event_UI.recvItemCompoundNotify, onDone);
        }
    }
}
