/*
 * Drives the client through the hall's shop windows against a stub server whose state (accounts,
 * offers, quotas, orders, addresses) the tests read and set directly. The helpers wait for
 * windows, read and close message boxes, and Settle closes whatever the hall's start queue opens
 * once a window shuts. Each test starts with ToHall and Settle, sets the server state it needs,
 * taps through the UI, then checks both the server account and the client's DataUser copy. Most
 * tests put back what they changed, such as real-name status, offers or quota. Real-money buys are
 * expected to end at message 2069 with nothing granted, while diamond and ticket exchanges change
 * the stub's purse.
 */
using System.Linq;
using GameServerStub;
using LitJson;
using QWLib;
using QWData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 34-40: market (coin / diamond / prize shop), payment, daily package, novice package, recharge fund, VIP fish reward.</summary>
public class ShopTests
{
    /// <summary>
    /// Searches the accounts by Uin instead of indexing the dictionary, and Single throws if no
    /// account, or more than one, has the client's uin.
    /// </summary>
    static Account Me => Game.Server.State.Accounts.Values.Single(a => a.Uin == DataUser.Instance.uin);

    /// <summary>The market as opened; its tab panels come from its prefab (children of window/Content).</summary>
    static MarketWindow OpenedMarket()
    {
        // The market is looked up again after the wait, and three more frames pass so its tab
        // panels are built before rows are counted.
        Assert.True(Game.Wait(() => Game.Find<MarketWindow>() != null, 5), "market shown");
        MarketWindow w = Game.Find<MarketWindow>();
        Game.Frames(3);
        return w;
    }

    /// <summary>
    /// Only components whose game object is active in the hierarchy count, so hidden or pooled rows
    /// are left out of the lengths the tests assert.
    /// </summary>
    static T[] Shown<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();

    /// <summary>Waits for a list's rows, and a few frames more so they are drawn before a tap.</summary>
    static bool Listed(System.Func<bool> done)
    {
        // The five frames run even when the wait fails, and the wait's result is returned for the
        // caller to assert with its own message.
        bool ok = Game.Wait(done, 10);
        Game.Frames(5);
        return ok;
    }

    /// <summary>The message box's text; its button closes it.</summary>
    static string Notified()
    {
        // Waits up to 10 for the box's window child to be active and returns its text without
        // closing it, so each call is paired with CloseNotify.
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MessageNotify>(), "window"), 10), "message shown");
        MessageNotify m = Game.Find<MessageNotify>();
        return Game.Child<Text>(m, "window/TextInfo/context").text;
    }

    static void CloseNotify(string button = "window/Icon/btnConfirm")
    {
        MessageNotify m = Game.Find<MessageNotify>();
        // The text is kept from before the tap so a box reused for a following message counts as
        // closed: the wait passes if the window hides or its text changes, as with the diamond
        // shop's confirm followed by its success notice.
        string text = Game.Child<Text>(m, "window/TextInfo/context").text;
        Game.Tap(m, button);
        Assert.True(Game.Wait(() => !Game.Active(m, "window") || Game.Child<Text>(m, "window/TextInfo/context").text != text, 5), "message closed");
    }

    static void Close(WindowBase w)
    {
        Game.Tap(w, "btnClose");
        Assert.True(Game.Wait(() => w == null || !w.gameObject.activeInHierarchy, 5), "window closed");
        // Closing must leave the client in the HALL scene, and Settle then clears what the start
        // queue opens next.
        Assert.Equal("HALL", Game.Scene);
        Settle();
    }

    /// <summary>The hall's start queue goes on when a window closes (turntable, guest tip...): what it opens is closed.</summary>
    static void Settle()
    {
        // Thirty passes of one frame each: every pass taps a shown message box's close button and
        // shuts each shown window by its btnClose, or by Close() when it has none. A window that
        // opens only after these thirty frames stays open.
        for (int i = 0; i < 30; i++)
        {
            Game.Frames(1);
            MessageNotify m = Game.Find<MessageNotify>();
            if (Game.Active(m, "window") && Game.Active(m, "window/Icon/btnClose"))
                Game.Tap(m, "window/Icon/btnClose");
            foreach (WindowBase w in Shown<WindowBase>())
                if (Game.Active(w, "btnClose")) Game.Tap(w, "btnClose");
                else w.Close();
        }
    }

    /// <summary>Sets the account's real-name status on the server (as a verified ID would) and has the client ask for it again.</summary>
    internal static uint SetRealName(uint status)
    {
        // The previous status is returned so the caller can restore it later. The client is then
        // asked for the status again, and the wait holds until DataRealName reports the new value.
        uint old = Me.IdStatus;
        Me.IdStatus = status;
        ReqMsgBase.GetNewItem<QWPacket.ReqIdentificationStatus>().req();
        Assert.True(Game.Wait(() => (uint)DataModule<DataRealName>.Instance.getData().status == status, 10), "real-name status");
        return old;
    }

    [Fact]
    public void CoinShopListsTheServersPacksAndABuyIsNotPaidSoNoCoinsAreGranted()
    {
        Game.ToHall();
        Settle();
        // Adult status lets the buy go on to payment instead of stopping at the real-name refusal
        // tested next.
        uint idStatus = SetRealName((uint)RealNameStatus.Adult);
        uint coin = Me.Coin;
        Game.Tap(Game.Find<HallButtonList>(), "btnShop");
        MarketWindow w = OpenedMarket();
        Assert.True(Listed(() => Shown<MarketCoinItem>().Length == 2), "coin packs listed");
        // First throws unless a shown coin pack carries this exact name.
        MarketCoinItem item = Shown<MarketCoinItem>().First(i => Game.Child<Text>(i, "ShopItem/ItemName").text == "60000 coins");
        Game.Tap(item, "ShopItem/BtnBuy");
        Assert.Equal(LanguageManager.getValueEx(2069), Notified());
        CloseNotify();
        // Nothing is granted: the server purse, the recharge total and the client's coin all keep
        // their values from before the buy.
        Assert.Equal(coin, Me.Coin);
        Assert.Equal(0u, Me.TotalRecharge);
        Assert.Equal(coin, DataUser.Instance.coin);
        Close(w);
        SetRealName(idStatus);
    }

    [Fact]
    public void BuyingCoinsWithoutAVerifiedIdIsRefusedBeforeAnyOrder()
    {
        Game.ToHall();
        Settle();
        // With no verified ID the buy is refused at message 10220017, before any order reaches
        // payment.
        uint idStatus = SetRealName((uint)RealNameStatus.None);
        Game.Tap(Game.Find<HallTopPanel>(), "TopList/GoldCoin/btnAdd");
        MarketWindow w = OpenedMarket();
        Assert.True(Listed(() => Shown<MarketCoinItem>().Length == 2), "coin packs listed");
        Game.Tap(Shown<MarketCoinItem>()[0], "ShopItem/BtnBuy");
        Assert.Equal(LanguageManager.getValueEx(10220017), Notified());
        // The message's button leads to the real-name page, which replaces the market.
        CloseNotify();
        Assert.True(Game.Wait(() => Game.Find<RealNamePanel>() != null, 5), "real-name page shown");
        Assert.Null(Game.Find<MarketWindow>());
        // An adult's ID submitted there: the next buy goes on to payment, which answers "not paid".
        RealNamePanel page = Game.Find<RealNamePanel>();
        // Each field gets its text and then an explicit onEndEdit call, because setting
        // InputField.text in Unity does not raise onEndEdit, and the page reads the values from
        // that event.
        foreach (var (path, text) in new[] { ("InputList/identityCard", "110101199001010018"), ("InputList/userName", "张大明") })
        {
            Game.Child<InputField>(page, path).text = text;
            Game.Child<InputField>(page, path).onEndEdit.Invoke(text);
        }
        Game.Tap(page, "BtnSubmit");
        Assert.Equal(LanguageManager.getValueEx(10220020), Notified());
        CloseNotify();
        // The wait here is on UserInfoWindow, not on RealNamePanel.
        Assert.True(Game.Wait(() => Game.Find<UserInfoWindow>() == null, 5), "real-name page closed");
        Settle();
        Game.Tap(Game.Find<HallTopPanel>(), "TopList/GoldCoin/btnAdd");
        w = OpenedMarket();
        Assert.True(Listed(() => Shown<MarketCoinItem>().Length == 2), "coin packs listed again");
        Game.Tap(Shown<MarketCoinItem>()[0], "ShopItem/BtnBuy");
        // Once the ID is accepted, the same pack goes on to payment and ends at the not-paid
        // message 2069.
        Assert.Equal(LanguageManager.getValueEx(2069), Notified());
        CloseNotify();
        Close(w);
        SetRealName(idStatus);
    }

    [Fact]
    public void DiamondShopExchangesDiamondsForCoinsOnTheServer()
    {
        Game.ToHall();
        Settle();
        Account me = Me;
        // The diamonds are set on the server account only, so ReqUpdateUserInfo is sent after the
        // market opens and the listing wait also requires DataUser to read 10.
        me.Diamond = 10;
        uint coin = me.Coin;
        Game.Tap(Game.Find<HallButtonList>(), "btnExchange");
        MarketWindow w = OpenedMarket();
        ManagerBase<AccountManger, IAccountManger>.Instance.ReqUpdateUserInfo();
        Assert.True(Listed(() => DataUser.Instance.diamond == 10 && Shown<MarketDiamondItem>().Length == 2), "diamond offers listed");
        MarketDiamondItem item = Shown<MarketDiamondItem>().First(i => Game.Child<Text>(i, "ShopItem/ItemName").text == "50000 coins");
        Game.Tap(item, "ShopItem/BtnBuy");
        Assert.Equal(string.Format(LanguageManager.getValueEx(10150011), "50000 coins"), Notified());
        // The first box asks to confirm, with the item name formatted in, and is answered with
        // btnOK; the second box is the success notice 10150026.
        CloseNotify("window/Icon/btnOK");
        Assert.Equal(LanguageManager.getValueEx(10150026), Notified());
        CloseNotify();
        // The 50000-coin offer costs 5 diamonds here: 10 - 5 = 5 left, and the coin rises by
        // exactly 50000.
        Assert.Equal(5u, me.Diamond);
        Assert.Equal(coin + 50000, me.Coin);
        Assert.True(Game.Wait(() => DataUser.Instance.coin == coin + 50000 && DataUser.Instance.diamond == 5, 5), "purse shown");
        // The market's own top bar must also show the new diamond count, not only DataUser.
        Assert.Equal("5", Game.Child<QWText>(w, "window/Top/Money/Diamond/Num").text);

        // The 20-diamond offer is more than the 5 left: refused on the client, nothing asked of the server.
        item = Shown<MarketDiamondItem>().First(i => Game.Child<Text>(i, "ShopItem/ItemName").text == "200000 coins");
        Game.Tap(item, "ShopItem/BtnBuy");
        // Find is checked right after the tap, with no wait: no buy window opens, and the server's
        // diamonds stay at 5.
        Assert.Null(Game.Find<MarketItemBuyWindow>());
        Assert.Equal(5u, me.Diamond);
        Close(w);
    }

    /// <summary>Taps buy in an opened package window and sees the pay SDK's "not paid": nothing is granted.</summary>
    static void BuyIsNotPaid(Component root, string button)
    {
        Account me = Me;
        // The server's coin and diamonds and the client's shown coin are taken before the tap, so
        // each can be compared after the not-paid message.
        uint coin = me.Coin, diamond = me.Diamond;
        var shown = DataUser.Instance.coin;
        Game.Tap(root, button);
        Assert.Equal(LanguageManager.getValueEx(2069), Notified());
        CloseNotify();
        Assert.Equal(coin, me.Coin);
        Assert.Equal(diamond, me.Diamond);
        Assert.Equal(0u, me.TotalRecharge);
        Assert.Equal(shown, DataUser.Instance.coin);
    }

    [Fact]
    public void DailyPackageShowsTheServersPackAndItsBuyIsNotPaid()
    {
        Game.ToHall();
        Settle();
        uint idStatus = SetRealName((uint)RealNameStatus.Adult);
        Game.Tap(Game.Find<HallButtonList>(), "btnDailyPackage");
        Assert.True(Game.Wait(() => Game.Find<DailyPackageWindow>() != null, 5), "daily package shown");
        DailyPackageWindow w = Game.Find<DailyPackageWindow>();
        // The buy button turning active marks the offer as loaded, and NoDataLabel being hidden
        // means the list was not empty.
        Assert.True(Game.Wait(() => Game.Active(w, "window/DailyPackageDetail/BtnBuy"), 10), "pack offered");
        Assert.False(Game.Active(w, "window/NoDataLabel"));
        // its contents, as the server's offer holds them
        RechargeOffer offer = Game.Server.State.RechargeOffers.Single(o => o.Type == (int)VipRechargeType.DailyPackage);
        const string slot = "window/DailyPackageDetail/ContentList/Viewport/Content/Package";
        var contents = GiftExtraInfo.AnalyticGiftExtraInfoList(offer.GiftExtra);
        Assert.Equal(2, contents.Count);
        for (int i = 0; i < contents.Count; i++)
            Assert.Equal("x" + GlobalTool.formateMoney(contents[i].num, GlobalTool.FormateMoneyType.TypeChinessForShort), Game.Child<QWText>(w, slot + (i + 1) + "/Count").text);
        Assert.False(Game.Active(w, slot + "3"));
        BuyIsNotPaid(w, "window/DailyPackageDetail/BtnBuy");
        Close(w);
        // bought once (a paid order): the pack reads bought out
        offer.Bought[Me.Uin] = 1;
        Game.Tap(Game.Find<HallButtonList>(), "btnDailyPackage");
        Assert.True(Game.Wait(() => (w = Game.Find<DailyPackageWindow>()) != null && Game.Active(w, "window/DailyPackageDetail/BuyOver"), 10), "bought out");
        Assert.Equal(LanguageManager.getValueEx(10000104), Game.Child<QWText>(w, "window/DailyPackageDetail/BuyOver").text);
        Assert.False(Game.Active(w, "window/DailyPackageDetail/BtnBuy"));
        Close(w);
        // The mark is removed so tests run later still see the pack unbought.
        offer.Bought.Remove(Me.Uin);
        // a second pack, of an item: its tab turns the first slot's button (off for gold) back on for the item's tip
        RechargeOffer items = new RechargeOffer { Id = 11, Type = 10, Name = "Item package", Rmb = 6, GiftExtra = "5:4000002|1", BuyNum = 1 };
        // The offer list is changed inside a lock on State.Lock, both when the extra pack is added
        // and when it is removed.
        lock (Game.Server.State.Lock) Game.Server.State.RechargeOffers.Add(items);
        Game.Tap(Game.Find<HallButtonList>(), "btnDailyPackage");
        Assert.True(Game.Wait(() => (w = Game.Find<DailyPackageWindow>()) != null && UnityEngine.Object.FindObjectsOfType<DailyPackageToggleCell>().Length == 2, 10), "two packs");
        // While the first (gold) pack is shown, the first slot's button is disabled.
        Assert.False(Game.Child<QWButton>(w, slot + "1").enabled);
        // The toggle is found by its label matching the new offer's Name, and setting isOn
        // switches the detail to that pack.
        UnityEngine.Object.FindObjectsOfType<DailyPackageToggleCell>().Single(c => Game.Child<QWText>(c, "Text").text == items.Name).GetComponent<Toggle>().isOn = true;
        // The count must end in "x1" with more text before it, so it cannot be the bare "x1".
        Assert.True(Game.Wait(() => Game.Child<QWText>(w, slot + "1/Count").text.EndsWith("x1") && Game.Child<QWText>(w, slot + "1/Count").text != "x1", 10), "item shown");
        Assert.True(Game.Child<QWButton>(w, slot + "1").enabled);
        Close(w);
        lock (Game.Server.State.Lock) Game.Server.State.RechargeOffers.Remove(items);
        SetRealName(idStatus);
    }

    [Fact]
    public void FirstRechargeOfferedToANewPlayerIsNotPaid()
    {
        Game.ToHall();
        Settle();
        uint idStatus = SetRealName((uint)RealNameStatus.Adult);
        // The account must start as a new user, and the not-paid buy must leave it as one.
        Assert.True(DataUser.Instance.UserGiftInfo.isNewUser);
        Game.Tap(Game.Find<HallButtonList>(), "btnNewUser_V2");
        Assert.True(Game.Wait(() => Game.Find<FirstRechargeWindow>() != null, 5), "first recharge shown");
        FirstRechargeWindow w = Game.Find<FirstRechargeWindow>();
        // Ten frames pass so the window is filled in before its purchase button is tapped.
        Game.Frames(10);
        BuyIsNotPaid(w, "window/btnPurchase");
        Assert.True(DataUser.Instance.UserGiftInfo.isNewUser);
        Close(w);
        SetRealName(idStatus);
    }

    [Fact]
    public void RechargeFundShowsTheFundAndItsBuyIsNotPaid()
    {
        Game.ToHall();
        Settle();
        uint idStatus = SetRealName((uint)RealNameStatus.Adult);
        Game.Tap(Game.Find<HallButtonList>(), "btnRechargeFund");
        Assert.True(Game.Wait(() => Game.Find<RechargeFundWindow>() != null, 5), "recharge fund shown");
        RechargeFundWindow w = Game.Find<RechargeFundWindow>();
        Assert.True(Game.Wait(() => Game.Active(w, "window/BtnBuy"), 10), "fund offered");
        Assert.Equal("Growth fund", Game.Child<QWText>(w, "window/Top/RechargeFundTitle").text);
        BuyIsNotPaid(w, "window/BtnBuy");
        // After the failed payment the buy button is still offered.
        Assert.True(Game.Active(w, "window/BtnBuy"));
        Close(w);
        SetRealName(idStatus);
    }

    [Fact]
    public void VipFishRewardPopsUpAtHallStartWithTheTicketsWon()
    {
        Game.ToHall();
        Settle();
        // The tickets won in rooms, asked after login; the hall's start queue then shows the pop-up.
        Game.Server.State.FishRewardTickets[Me.Uin] = 3;
        ReqMsgBase.GetNewItem<QWPacket.ReqQueryVipFishReward>().Send();
        Assert.True(Game.Wait(() => DataModule<DataFishReward>.Instance.FishRewardTicketNum == 3, 10), "tickets known");
        ((StartWindowMgr)StartWindowMgr.Instance).OnLogin();
        ((StartWindowMgr)StartWindowMgr.Instance).OnEnterHall();
        Assert.True(Game.Wait(() => Game.Find<FishRewardWindow>() != null, 5), "fish reward shown");
        FishRewardWindow w = Game.Find<FishRewardWindow>();
        // The pop-up's message is text 10500033 with the ticket count 3 formatted in.
        Assert.Equal(string.Format(LanguageManager.getValueEx(10500033), 3), Game.Child<QWText>(w, "window/MessageLabel").text);
        Game.Server.State.FishRewardTickets.Remove(Me.Uin);
        Close(w);
    }

    [Fact]
    public void RechargeFundBoughtEarlierPaysOutItsDueDaysOnce()
    {
        Game.ToHall();
        Settle();
        Account me = Me;
        // The fund was bought (a paid order) yesterday: days 1 and 2 are due.
        Game.Server.State.FundBought[me.Uin] = DateTime.Today.AddDays(-1);
        uint coin = me.Coin;
        Game.Tap(Game.Find<HallButtonList>(), "btnRechargeFund");
        Assert.True(Game.Wait(() => Game.Find<RechargeFundWindow>() != null, 5), "recharge fund shown");
        RechargeFundWindow w = Game.Find<RechargeFundWindow>();
        Assert.True(Game.Wait(() => Game.Active(w, "window/BtnReceive"), 10), "receive offered");
        // Since the fund is owned, the receive button is shown in place of the buy button.
        Assert.False(Game.Active(w, "window/BtnBuy"));
        Game.Tap(w, "window/BtnReceive");
        Assert.Equal(string.Format(LanguageManager.getValueEx(2076), 20000), Notified());
        CloseNotify();
        Assert.Equal(coin + 20000, me.Coin);
        // After the payout the Received mark shows and the receive button is gone, so the days due
        // are paid only once.
        Assert.True(Game.Wait(() => DataUser.Instance.coin == coin + 20000 && Game.Active(w, "window/Received"), 10), "paid out and marked");
        Assert.False(Game.Active(w, "window/BtnReceive"));
        Assert.Equal(string.Format(LanguageManager.getValueEx(10240005), 20000, 1), Game.Child<QWText>(w, "window/Top/ReceiveInfo").text);
        Close(w);
        // Both the purchase and the receipt records are removed so later tests see the fund
        // unbought.
        Game.Server.State.FundBought.Remove(me.Uin);
        Game.Server.State.FundReceived.Remove(me.Uin);
    }

    [Fact]
    public void NoviceRewardPopsUpAtHallStartForANewPlayer()
    {
        Game.ToHall();
        Settle();
        // A new account's login marks the player new (a first room visit clears it); the session's account may have been in a room.
        bool wasNew = DataUser.Instance.isNewUser;
        DataUser.Instance.isNewUser = true;
        // Reward 55 is the novice reward; the hall's start queue (as at login and hall entry) shows it.
        Game.Server.State.Rewards[55] = (2000, 5, 0);
        ((StartWindowMgr)StartWindowMgr.Instance).OnLogin();
        ((StartWindowMgr)StartWindowMgr.Instance).OnEnterHall();
        Assert.True(Game.Wait(() => Game.Find<NoviceRewardWindow>() != null, 10), "novice reward shown");
        NoviceRewardWindow w = Game.Find<NoviceRewardWindow>();
        Assert.True(Game.Wait(() => Shown<NoviceRewardItemCell>().Length == 2, 5), "coins and diamonds listed");
        Game.Tap(w, "window/btnConfirm");
        // The wait passes whether the window is destroyed or only deactivated.
        Assert.True(Game.Wait(() => Game.Find<NoviceRewardWindow>() == null || !Game.Active(Game.Find<NoviceRewardWindow>(), null), 5), "closed");
        Settle();
        Game.Server.State.Rewards.Remove(55);
        DataUser.Instance.isNewUser = wasNew;
    }

    [Fact]
    public void PrizeShopExchangesTicketsForCoinsAndListsTheOrder()
    {
        Game.ToHall();
        Settle();
        Account me = Me;
        me.Ticket = 40;
        // a day's quota of 30 tickets
        int dayQuota = Game.Server.State.PrizeQuota;
        Game.Server.State.PrizeQuota = 30;
        uint coin = me.Coin;
        Game.Tap(Game.Find<HallButtonList>(), "btnPrize");
        MarketWindow w = OpenedMarket();
        ManagerBase<AccountManger, IAccountManger>.Instance.ReqUpdateUserInfo();
        // Tickets appear on the client as DataUser.lottery, refreshed by ReqUpdateUserInfo, and
        // exactly one hot good must be listed.
        Assert.True(Listed(() => DataUser.Instance.lottery == 40 && Shown<MarketLotteryItem>().Length == 1), "hot goods listed");
        Assert.True(Game.Active(w, "window/LotteryStatus"));
        const string quota = "window/LotteryStatus/QuotaLayout/Usable/Number/";
        // With nothing exchanged yet, the usable quota reads 30, with "(+30)" in its Add label.
        Assert.True(Game.Wait(() => Game.Active(w, quota) && Game.Child<QWText>(w, quota + "Add").text == "(+30)", 10), "quota shown");
        Assert.Equal("30", Game.Child<QWText>(w, quota + "Num").text);
        MarketLotteryItem item = Shown<MarketLotteryItem>()[0];
        Assert.Equal("10000 coins", Game.Child<QWText>(item, "ItemBack/GoodsName").text);
        Game.Tap(item, "ItemBack");
        Assert.True(Game.Wait(() => Game.Find<MarketLotteryItemDetailWindow>() != null, 5), "detail shown");
        MarketLotteryItemDetailWindow d = Game.Find<MarketLotteryItemDetailWindow>();
        Game.Frames(3);
        InputField count = Game.Child<InputField>(d, "window/ExchangeMultiple/Exchange/ExchangeNum");

        // Not a number: refused with a message, nothing asked of the server.
        count.text = "abc";
        // Text that is not a number, sent through onEndEdit, gets message 10150077, and the server
        // is not asked.
        count.onEndEdit.Invoke(count.text);
        Assert.Equal(LanguageManager.getValueEx(10150077), Notified());
        CloseNotify();

        count.text = "2";
        count.onEndEdit.Invoke(count.text);
        Game.Tap(d, "window/ExchangeMultiple/Exchange/BtnExchange");
        Assert.Equal(LanguageManager.getValueEx(10150026), Notified());
        CloseNotify();
        // Two exchanges of the 10000-coin good: 40 - 20 = 20 tickets left (10 each), and 2 × 10000
        // = 20000 coins gained.
        Assert.Equal(20u, me.Ticket);
        Assert.Equal(coin + 20000, me.Coin);
        Assert.True(Game.Wait(() => DataUser.Instance.lottery == 20 && DataUser.Instance.coin == coin + 20000, 5), "purse shown");

        // 10 of the quota left: two more are refused though the tickets would pay; its help lists the quota
        Assert.True(Game.Wait(() => Game.Child<QWText>(w, quota + "Add").text == "(+10)", 10), "quota left shown");
        Game.Tap(item, "ItemBack");
        Assert.True(Game.Wait(() => (d = Game.Find<MarketLotteryItemDetailWindow>()) != null, 5), "detail shown again");
        Game.Frames(3);
        Game.Tap(d, "window/Score/BtnHelp");
        Assert.True(Game.Wait(() => Game.Find<MarketHelpItem>() != null, 5), "quota help listed");
        // The help shows the day's full quota of 30, not the 10 left.
        Assert.Equal("30", Game.Child<QWText>(Game.Find<MarketHelpItem>(), "TodayQuota").text);
        Game.Tap(Game.Find<MarketHelpWindow>(), "btnClose");
        Assert.True(Game.Wait(() => Game.Find<MarketHelpWindow>() == null, 5), "help closed");
        // The input field is read again from the new detail window, because the earlier reference
        // belongs to the first one.
        count = Game.Child<InputField>(d, "window/ExchangeMultiple/Exchange/ExchangeNum");
        count.text = "2";
        count.onEndEdit.Invoke(count.text);
        Game.Tap(d, "window/ExchangeMultiple/Exchange/BtnExchange");
        // The refusal is the stub's own literal text, not a language-table entry, and the tickets
        // stay at 20.
        Assert.Equal("over today's quota", Notified());
        CloseNotify();
        Assert.Equal(20u, me.Ticket);

        // the order is in the broadcast the client asks for after login
        ReqMsgBase.GetNewItem<QWPacket.ReqOrderBroadCast>().Send();
        // The request is sent by hand, and the last Mall broadcast must end with the ordered
        // good's name after a "|".
        Assert.True(Game.Wait(() => DataBroadcast.Instance.getData(BroadcastType.Mall, true)?.EndsWith("|10000 coins") == true, 10), "order broadcast");

        Game.Tap(w, "window/LotteryStatus/LotteryGroup/BtnOrder");
        Assert.True(Game.Wait(() => Shown<MarketOrderItem>().Length == 1, 10), "order listed");
        // The order window replaces the market.
        Assert.Null(Game.Find<MarketWindow>());
        Close(Game.Find<MarketOrderWindow>());
        // This account's prize orders are removed and the day's quota restored so later runs start
        // from the same state.
        Game.Server.State.PrizeOrders.RemoveAll(x => x.Uin == me.Uin);
        Game.Server.State.PrizeQuota = dayQuota;
    }

    static void Fill(Component root, string path, string text)
    {
        // Sets the text, then fires onEndEdit as a player leaving the field would, since setting
        // the text alone does not fire it.
        InputField f = Game.Child<InputField>(root, path);
        f.text = text;
        f.onEndEdit.Invoke(text);
    }

    /// <summary>The shipping address page opens from the market's address button for a player with a bound phone (a guest
    /// gets the bind-phone page there), so it is opened here as that button opens it.</summary>
    [Fact]
    public void ShippingAddressIsSavedOnlyWithAllFieldsAndTheVerifyCodeSentToThePhone()
    {
        Game.ToHall();
        Settle();
        // The page is opened straight through WindowManager, with no goods passed in.
        WindowManager.AddWindow<PersonalInformationWindow>();
        Assert.True(Game.Wait(() => Game.Find<PersonalInformationWindow>() != null, 5), "address page shown");
        PersonalInformationWindow w = Game.Find<PersonalInformationWindow>();
        Game.Frames(3);
        // Confirming with every field empty is refused with message 10150030.
        Game.Tap(w, "window/BtnConfirm");
        Assert.Equal(LanguageManager.getValueEx(10150030), Notified());
        CloseNotify();

        const string phone = "13800000077";
        Fill(w, "window/GameObject/Consignee", "Li Lei");
        Fill(w, "window/GameObject/ZipCode", "100000");
        Fill(w, "window/GameObject/Address", "1 Harbour Road");
        Fill(w, "window/GameObject/Phone", phone);
        Game.Tap(w, "window/GameObject/Phone/BtnVerification");
        // The code the stub sent is read from its VerifyCodes under the phone number, and the wait
        // holds until it is there.
        Assert.True(Game.Wait(() => Game.Server.State.VerifyCodes.ContainsKey(phone), 10), "code sent");
        string code = Game.Server.State.VerifyCodes[phone];

        // Chooses a code that cannot match the sent one: "222222" when the sent code is "111111",
        // otherwise "111111".
        Fill(w, "window/GameObject/Verification", code == "111111" ? "222222" : "111111");
        Game.Tap(w, "window/BtnConfirm");
        // A wrong code gives message 2074, and no address is stored for this uin.
        Assert.Equal(LanguageManager.getValueEx(2074), Notified());
        CloseNotify();
        Assert.False(Game.Server.State.Addresses.ContainsKey(Me.Uin));

        Fill(w, "window/GameObject/Verification", code);
        Game.Tap(w, "window/BtnConfirm");
        Assert.Equal(LanguageManager.getValueEx(10150033), Notified());
        CloseNotify();
        ShippingAddress saved = Game.Server.State.Addresses[Me.Uin];
        // All four saved fields are compared at once as a tuple against what was filled in.
        Assert.Equal(("Li Lei", phone, "100000", "1 Harbour Road"), (saved.Consignee, saved.Mobile, saved.PostalCode, saved.Address));
        // The client's DataMysteryShop also holds the saved address, shown here by its mobile
        // number.
        Assert.Equal(phone, DataModule<DataMysteryShop>.Instance.ShippingAddress.Mobile);
        Assert.True(Game.Wait(() => Game.Find<PersonalInformationWindow>() == null, 5), "page closed by the notice");
        Settle();
        Game.Server.State.Addresses.Remove(Me.Uin);
    }

    /// <summary>The page as the prize shop opens it for goods that are not coins (the phone card): a field left empty stops
    /// the exchange too.</summary>
    [Fact]
    public void PrizeExchangeIsNotSentWithAnAddressFieldLeftEmpty()
    {
        Game.ToHall();
        Settle();
        Account me = Me;
        me.Ticket = 200;
        // Counts this account's orders before the attempt, so any new order would show as a rise.
        int orders = Game.Server.State.PrizeOrders.Count(o => o.Uin == me.Uin);
        // the server's phone card, as the prize shop's list reads it
        GoodsModel card = new GoodsModel("{\"itemId\":\"1002\",\"itemName\":\"Phone card\",\"itemType\":6,\"goodsStyle\":1,\"price\":\"100\"}".ToJsonData());
        // Passing the goods model with CloseCurWin opens the page the way the prize shop opens it
        // for goods that are not coins.
        WindowManager.AddWindow<PersonalInformationWindow>(CreateWinMode.CloseCurWin, true, true, card);
        Assert.True(Game.Wait(() => Game.Find<PersonalInformationWindow>() != null, 5), "address page shown");
        PersonalInformationWindow w = Game.Find<PersonalInformationWindow>();
        Game.Frames(3);
        Fill(w, "window/GameObject/Consignee", "Li Lei");
        // Only the zip code is empty, while every other field is filled, so the refusal comes from
        // that one field.
        Fill(w, "window/GameObject/ZipCode", "");
        Fill(w, "window/GameObject/Address", "1 Harbour Road");
        Fill(w, "window/GameObject/Phone", "13800000077");
        Fill(w, "window/GameObject/Verification", "111111");
        Game.Tap(w, "window/BtnConfirm");
        Assert.Equal(LanguageManager.getValueEx(10150031), Notified());
        CloseNotify();
        // Assert.False on the wait means the full 3 pass with no new order for this account, and
        // the tickets stay at 200.
        Assert.False(Game.Wait(() => Game.Server.State.PrizeOrders.Count(o => o.Uin == me.Uin) > orders, 3), "no exchange made");
        Assert.Equal(200u, me.Ticket);
        Game.Tap(w, "window/BtnCancel");
        Assert.True(Game.Wait(() => Game.Find<PersonalInformationWindow>() == null, 5), "page closed");
        Settle();
    }

    [Fact]
    public void DiamondShopBatchOfferBuysTheCountChosenInTheBuyWindow()
    {
        Game.ToHall();
        Settle();
        Account me = Me;
        // 45 diamonds set on the server, made visible to the client by ReqUpdateUserInfo below.
        me.Diamond = 45;
        uint coin = me.Coin;
        Game.Tap(Game.Find<HallTopPanel>(), "TopList/Diamond/btnAdd");
        MarketWindow w = OpenedMarket();
        ManagerBase<AccountManger, IAccountManger>.Instance.ReqUpdateUserInfo();
        Assert.True(Listed(() => DataUser.Instance.diamond == 45 && Shown<MarketDiamondItem>().Length == 2), "diamond offers listed");
        MarketDiamondItem item = Shown<MarketDiamondItem>().First(i => Game.Child<Text>(i, "ShopItem/ItemName").text == "200000 coins");
        Game.Tap(item, "ShopItem/BtnBuy");
        Assert.True(Game.Wait(() => Game.Find<MarketItemBuyWindow>() != null, 5), "buy window shown");
        MarketItemBuyWindow b = Game.Find<MarketItemBuyWindow>();
        Game.Frames(3);
        // 45 diamonds buy two at 20: the + button stops at two.
        Game.Tap(b, "window/ItemBuy/SetCount/Add");
        Game.Tap(b, "window/ItemBuy/SetCount/Add");
        // The count starts at 1 and two taps would make 3, but 45 / 20 = 2 caps it: the shown
        // price is 2 × 20 = 40.
        Assert.Equal("40", Game.Child<QWText>(b, "window/ItemBuy/ItemInfo/Diamonds/Value").text);
        Game.Tap(b, "window/ItemBuy/BtnBuy");
        Assert.Equal(LanguageManager.getValueEx(10150026), Notified());
        CloseNotify();
        Assert.Equal(5u, me.Diamond);
        // Two of the 200000-coin offer: 45 - 40 = 5 diamonds left, and the coin changes by 2 ×
        // 200000 - 2000.
        Assert.Equal(coin - 2000 + 400000, me.Coin);
        Assert.True(Game.Wait(() => Game.Find<MarketItemBuyWindow>() == null, 5), "buy window closed");
        Close(w);
    }

    [Fact]
    public void DiamondShopBatchOfferPricedInDiamondsAloneIsLimitedByTheDiamonds()
    {
        Game.ToHall();
        Settle();
        Account me = Me;
        me.Diamond = 12;
        uint coin = me.Coin;
        // Single requires exactly one offer with no coin price. Its CanBatch is turned on only for
        // this test and reset in finally, so a failing assert still leaves it off.
        ExchangeOffer offer = Game.Server.State.ExchangeOffers.Single(o => o.CostCoin == 0);
        offer.CanBatch = 1;
        try
        {
            Game.Tap(Game.Find<HallTopPanel>(), "TopList/Diamond/btnAdd");
            MarketWindow w = OpenedMarket();
            ManagerBase<AccountManger, IAccountManger>.Instance.ReqUpdateUserInfo();
            Assert.True(Listed(() => DataUser.Instance.diamond == 12 && Shown<MarketDiamondItem>().Length == 2), "diamond offers listed");
            MarketDiamondItem item = Shown<MarketDiamondItem>().First(i => Game.Child<Text>(i, "ShopItem/ItemName").text == offer.Name);
            Game.Tap(item, "ShopItem/BtnBuy");
            Assert.True(Game.Wait(() => Game.Find<MarketItemBuyWindow>() != null, 5), "buy window shown");
            MarketItemBuyWindow b = Game.Find<MarketItemBuyWindow>();
            Game.Frames(3);
            // No coin price: 12 diamonds buy two at 5, and the + button stops there.
            for (int i = 0; i < 3; i++)
                Game.Tap(b, "window/ItemBuy/SetCount/Add");
            // Three taps from a count of 1 would reach 4, but 12 / 5 = 2 caps it: the price shows
            // 10, leaving 12 - 10 = 2 diamonds.
            Assert.Equal("10", Game.Child<QWText>(b, "window/ItemBuy/ItemInfo/Diamonds/Value").text);
            Game.Tap(b, "window/ItemBuy/BtnBuy");
            Assert.Equal(LanguageManager.getValueEx(10150026), Notified());
            CloseNotify();
            Assert.Equal(2u, me.Diamond);
            // Two of the offer add 100000 coins in all, and no coin is taken since it has no coin
            // price.
            Assert.Equal(coin + 100000, me.Coin);
            Assert.True(Game.Wait(() => Game.Find<MarketItemBuyWindow>() == null, 5), "buy window closed");
            Close(w);
        }
        finally
        {
            offer.CanBatch = 0;
        }
    }
}
