// Jobs 41-47: the operating activities of the hall (check-in, daily tasks, login turntable, BoCake,
// prize-pool war, gold calling, minesweeper), run from the hall against the server stand-in.
using System.Linq;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the hall's activity windows end to end against the server's state. A test reaches the hall,
/// changes the server's records under State.Lock where it needs a known start, taps through the
/// windows with the Game helpers and waits until the server's balances and the texts on screen
/// agree. Records, envelopes and settings a test changes are removed or put back by that test, so
/// the same server state can serve the tests that follow.
/// </summary>
public class ActivitiesTests
{
    /// <summary>
    /// Taps the window's btnClose and waits up to 5 for it to close. A window that is gone and a
    /// window that is only hidden both count as closed, so this works for windows that are
    /// destroyed and for windows that are kept and hidden.
    /// </summary>
    static void Close(Component window)
    {
        Game.Tap(window, "btnClose");
        Assert.True(Game.Wait(() => window == null || !window.gameObject.activeInHierarchy, 5), "window closed");
    }

    /// <summary>
    /// Looks the account up again on each read, by the uin the client is logged in with, so after a
    /// restart and a new login it still finds the right record.
    /// </summary>
    static Account Me => Game.Server.State.Find(DataUser.Instance.uin);

    /// <summary>The text of the message box, null while none is shown.</summary>
    static string Notice()
    {
        // A message box that exists but whose "window" child is hidden counts as no notice, so the
        // text of an earlier notice is never read as the current one.
        MessageNotify m = Game.Find<MessageNotify>();
        return m == null || !Game.Active(m, "window") ? null : Game.Child<Text>(m, "window/TextInfo/context").text;
    }

    /// <summary>What a prize view shows for a reward of the server's table: tickets by name and count, coins by their Gold
    /// item's name, diamonds as the Diamond item's name x count.</summary>
    static string Named(uint rewardId)
    {
        // Picks the name a prize view shows for a reward id of the server's table. The id must be
        // in Rewards, or the lookup throws.
        var v = Game.Server.State.Rewards[rewardId];
        // Tickets are checked before coins, and coins before diamonds, so a reward with both
        // tickets and coins is named by its tickets alone. For coins, the bag item is found at
        // CoinItem plus the amount: a 1000-coin reward names the item at CoinItem + 1000.
        return v.ticket > 0 ? LanguageManager.getValueEx(2049) + v.ticket
            : v.coin > 0 ? Game.Server.State.BagItems[State.CoinItem + v.coin].Name : Game.Server.State.BagItems[State.DiamondItem].Name + "x" + v.diamond;
    }

    /// <summary>
    /// Waits for the message box to show the text of the given language key and then taps the named
    /// button under window/Icon. The failure message carries the text that was shown instead, which
    /// helps when the wrong notice appears.
    /// </summary>
    static void AnswerNotice(int key, string button)
    {
        // The wanted text is read once, before waiting, so every check in the wait compares
        // against the same string.
        string want = LanguageManager.getValueEx(key);
        Assert.True(Game.Wait(() => Notice() == want, 5), "notice " + key + ", shown: " + Notice());
        // The box is found again at tap time, because Notice() only reads its text and does not
        // keep the component.
        Game.Tap(Game.Find<MessageNotify>(), "window/Icon/" + button);
    }

    /// <summary>
    /// The check-in window's three day boards. The tests type Day1 as CheckInDay1, and Day2 and
    /// Day3 both as CheckInDay2.
    /// </summary>
    const string Day1 = "window/ArenaRooms/RoomList/Day1", Day2 = "window/ArenaRooms/RoomList/Day2", Day3 = "window/ArenaRooms/RoomList/Day3";

    /// <summary>
    /// The check-in period key of a day: its year, month and day digits as one int. For example,
    /// daysAgo 0 gives today's key and daysAgo 2 gives the key of two days before.
    /// </summary>
    static int Period(int daysAgo) => int.Parse(System.DateTime.Today.AddDays(-daysAgo).ToString("yyyyMMdd"));

    /// <summary>Opens the check-in window (on the coin tab) from the hall.</summary>
    static CheckInGameWindow OpenCheckIn()
    {
        HallButtonList hall = Game.Find<HallButtonList>();
        // The button has to be shown before it is tapped. If it does not show within 10, the wait
        // fails the test with the given message.
        Assert.True(Game.Wait(() => Game.Active(hall, "btnCheckInGame"), 10), "check-in button shown");
        Game.Tap(hall, "btnCheckInGame");
        // The tap opens the window on a following frame, so the test waits for it before the
        // window is looked up and returned.
        Assert.True(Game.Wait(() => Game.Find<CheckInGameWindow>() != null, 5));
        return Game.Find<CheckInGameWindow>();
    }

    /// <summary>Taps the coin tab again (it asks for the detail).</summary>
    static void RetapGold(CheckInGameWindow win)
    {
        // Turning the toggle off and then on makes its value change, so the tab's change handling
        // runs again and asks the server once more. Setting it on while it is already on would
        // change nothing.
        Toggle gold = Game.Child<Toggle>(win, "window/ToggleList/Viewport/Content/ToggGold");
        gold.isOn = false;
        gold.isOn = true;
    }

    [Fact]
    public void CheckInBuysSharesOfTodaysPeriodFromTheHall()
    {
        Game.ToHall();
        // Clears today's record under the middle key 15, which the coin tab's shares use here; the
        // lottery tab's test uses 17. With the record gone, the bought count starts at zero.
        lock (Game.Server.State.Lock)
            Game.Server.State.CheckIns.Remove((Me.Uin, 15u, int.Parse(System.DateTime.Today.ToString("yyyyMMdd"))));
        // The server's coin count is read before buying, so the check below can expect exactly
        // this value less two shares.
        uint coin = Me.Coin;
        CheckInGameWindow win = OpenCheckIn();
        CheckInDay1 day1 = Game.Child<CheckInDay1>(win, Day1);
        Assert.True(Game.Wait(() => Game.Active(day1, "Buy"), 10), "Buy shown");
        // The coin tab's price for one share is 1000. The sums below rest on this price.
        Assert.Equal("1000", Game.Child<Text>(day1, "Buy/Text1").text);
        Game.Tap(day1, "Buy");
        Assert.True(Game.Wait(() => Game.Find<CheckInGiveWindow>() != null, 5));
        CheckInGiveWindow give = Game.Find<CheckInGiveWindow>();
        // Each BtnAdd adds one share to a count that starts at zero. Two taps at 1000 each make
        // the 2000 that is checked below; the lottery test's single tap buys one share.
        Game.Tap(give, "window/Exchange/BtnAdd");
        Game.Tap(give, "window/Exchange/BtnAdd");
        Game.Tap(give, "window/BtnExchange");
        // The server's purse is the one checked, so the wait passes only once the purchase has
        // really been booked.
        Assert.True(Game.Wait(() => Me.Coin == coin - 2000, 10), "two shares paid");
        string today = System.DateTime.Today.ToString("yyyyMMdd");
        // The board's text is the language format filled with bought/most, here 2 of the 5
        // allowed.
        Assert.True(Game.Wait(() => Game.Child<Text>(day1, "Purchased").text == string.Format(LanguageManager.getValueEx(10540056), "2/5"), 10));
        // The server keeps exactly the two shares under today's key. The test cleared that key
        // before buying, so no earlier share is counted.
        Assert.Equal(2u, Game.Server.State.CheckIns[(Me.Uin, 15u, int.Parse(today))].Bought);
        // The record sums what was paid into every period.
        uint paid = (uint)Game.Server.State.CheckIns.Where(kv => kv.Key.Item1 == Me.Uin && kv.Key.Item2 == 15).Sum(kv => kv.Value.Bought) * 1000;
        // The expected total adds up the shares of every period the player holds under key 15, at
        // 1000 each. For example, today's 2 and one share of an earlier period give 3000.
        Game.Tap(win, "window/ToggleList/Record");
        Assert.True(Game.Wait(() => Game.Find<CheckInRecordWindow>() != null, 5));
        CheckInRecordWindow record = Game.Find<CheckInRecordWindow>();
        // The record's total is compared as text with the sum worked out from the server, so every
        // period paid into is part of it, not only today's.
        Assert.True(Game.Wait(() => Game.Child<Text>(record, "window/Bottom/TotalInput/Text").text == paid.ToString(), 10), "total paid in");
        // NoNote must stay hidden, because at least today's record exists.
        Assert.False(Game.Active(record, "window/NoNote"));
        // The record window was opened over the check-in window, so it is closed first.
        Close(record);
        Close(win);
    }

    [Fact]
    public void DailyTaskChestOfReachedActivityPaysItsReward()
    {
        Game.ToHall();
        // Removes the taken mark for this player's chest keyed 11, so the first chest can be
        // opened again even if an earlier run took it.
        lock (Game.Server.State.Lock)
            Game.Server.State.DailyChestsTaken.Remove((Me.Uin, 11u));
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnDailyTaskRevision"), 10), "daily task button shown");
        // The coin count is read before opening, so the chest's 500 can be checked exactly.
        uint coin = Me.Coin;
        Game.Tap(hall, "btnDailyTaskRevision");
        Assert.True(Game.Wait(() => Game.Find<DailyTaskRevisionWindow>() != null, 5));
        DailyTaskRevisionWindow win = Game.Find<DailyTaskRevisionWindow>();
        // The login task is done: 20 activity, enough for the first chest.
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/DailyTask/CurrActivity/QWText").text == "20", 10));
        // The task rows: the login task is done, the fish task waits (its "go" button shown).
        Assert.True(Game.Wait(() => Object.FindObjectsOfType<DailyTaskRevisionItem>().Length == 2, 5), "two task rows");
        // Single throws unless exactly one row carries the name "Hit fish", so a missing row or a
        // doubled row fails the test.
        DailyTaskRevisionItem fish = Object.FindObjectsOfType<DailyTaskRevisionItem>().Single(x => Game.Child<Text>(x, "TaskInfo/TaskName").text == "Hit fish");
        // The fish task's progress starts at 0 of 100.
        Assert.Equal("(0/100)", Game.Child<Text>(fish, "TaskInfo/Note/TaskNoteNub").text);
        // The row's Button is shown while the task is still open.
        Assert.True(Game.Active(fish, "Button"));
        Component chest = win.transform.Find("window/DailyTask/TaskSlider/ChestList/Chest0");
        // 20 activity reaches the first chest's mark, so its ChestOn is shown.
        Assert.True(Game.Wait(() => Game.Active(chest, "ChestOn"), 10), "first chest can be opened");
        Component chest2 = win.transform.Find("window/DailyTask/TaskSlider/ChestList/Chest1");
        // Both sides are checked, so a chest shown as closed and openable at the same time would
        // fail.
        Assert.True(Game.Wait(() => Game.Active(chest2, "ChestOff") && !Game.Active(chest2, "ChestOn"), 10), "second chest (60) closed");
        // Tapping ChestOn asks the server for the chest's reward, which pays 500 coins.
        Game.Tap(chest, "ChestOn");
        Assert.True(Game.Wait(() => Me.Coin == coin + 500, 10), "chest reward paid");
        // After the payment the chest shows as received.
        Assert.True(Game.Wait(() => Game.Active(chest, "ChestReceived"), 10), "chest shown as taken");
        // The payment also brings up a notice. Confirming it clears the message box before the
        // window is closed.
        AnswerNotice(10520004, "btnConfirm");
        Close(win);
    }

    [Fact]
    public void LoginTurntableFreeSpinPaysItsTotalAndThePaidSpinIsNotPaid()
    {
        Game.ToHall();
        // logged in yesterday too: logging in again makes two days in a row, which opens two wheels
        lock (Game.Server.State.Lock)
        {
            // Removes the player's turntable record, so the restart below starts a fresh day for
            // the wheels.
            Game.Server.State.Turntables.Remove(Me.Uin);
            (Me.LastLogin, Me.LoginStreak, Me.IsNew) = (System.DateTime.Today.AddDays(-1), 1, DataUser.Instance.isNewUser);
        }
        // The last login is set to the day before with a streak of 1, and the new-user flag is
        // kept as the client already has it. The restart then logs in anew, and the server counts
        // 1 + 1 = 2 days in a row.
        ConnectManager.Instance.ReStart();
        // The restart goes back to the UPDATE scene first, and ToHall then brings the client to
        // the hall again.
        Assert.True(Game.Wait(() => Game.Scene == "UPDATE", 10), "restarted");
        Game.ToHall();
        // The server has counted the new login: yesterday's streak of 1 plus today makes 2.
        Assert.Equal(2u, Me.LoginStreak);
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnTurntableV2"), 10), "turntable button shown");
        // The coin count is read after the new login, so only the spin's total is checked against
        // it.
        uint coin = Me.Coin;
        // The hall may have shown the turntable by itself (one of its start windows): closed first.
        LoginTurntableV2Window shown = Game.Find<LoginTurntableV2Window>();
        if (shown != null)
            Close(shown);
        // The window was closed above if the hall had shown it by itself, so the window found
        // after this tap is the one the tap opens.
        Game.Tap(hall, "btnTurntableV2");
        Assert.True(Game.Wait(() => Game.Find<LoginTurntableV2Window>() != null, 5));
        LoginTurntableV2Window win = Game.Find<LoginTurntableV2Window>();
        // RewardList is filled once the server's detail has arrived. Until then the free wheels
        // are not shown.
        Assert.True(Game.Wait(() => DataLoginTurntableV2.Instance.RewardList != null && Game.Active(win, "window/FreeTurntable"), 10), "detail read");
        // Each VIP tier's bonus, the player's own tier marked.
        for (int i = 0; i <= 10; i++)
        {
            // Each tier's text is the server's bonus for that index with a percent sign, for the
            // tiers 0 to 10.
            Assert.Equal(Game.Server.State.TurntableVipBonus[i] + "%", Game.Child<Text>(win, "window/VipTipsLayout/Vip" + i + "/QWText").text);
            // Only the Prompt of the player's own VIP tier is shown; every other tier's Prompt is
            // hidden.
            Assert.Equal(i == Me.Vip, Game.Active(win, "window/VipTipsLayout/Vip" + i + "/Prompt"));
        }
        // The green wheel is the first free wheel, and CountLayout below shows the spin's sums and
        // the receive button.
        FreeMainTurntableLayout wheel = Game.Child<FreeMainTurntableLayout>(win, "window/FreeTurntable/TurntableGreen");
        CountLayout count = Game.Child<CountLayout>(win, "window/Count");
        // The first wheel's first commodity shows 100.
        Assert.Equal("100", Game.Child<Text>(wheel, "TurntableBg/Commodity/Commodity1/Nub").text);
        // The client counts two free wheels for the two-day streak.
        Assert.Equal(2u, DataLoginTurntableV2.Instance.FreeTurntable);
        // Two days open the second wheel, unmasked with its values; the third stays masked.
        Transform second = win.transform.Find("window/FreeTurntable/TurntableBule");
        Assert.False(Game.Active(second, "Mask"));
        Assert.Equal("50", Game.Child<Text>(second, "TurntableBg/Commodity/Commodity1/Nub").text);
        // The red wheel, a third day's wheel, stays masked while the streak is only two days.
        Assert.True(Game.Active(win, "window/FreeTurntable/TurntableRed/Mask"));
        // Tapping the first wheel's Circle asks the server for the free spin.
        Game.Tap(wheel, "Circle");
        // The bonus list is indexed by days in a row minus one, so the two-day streak reads index
        // 1.
        string bonus = Game.Server.State.TurntableDayBonus[1] + "%";
        Assert.True(Game.Wait(() => Game.Child<Text>(count, "Image2/Nub").text == bonus, 10), "two days' login bonus shown");
        // The receive button becomes interactable, with a non-empty total, only when the spin has
        // stopped. The wait of 20 leaves time for the wheels' animations.
        Assert.True(Game.Wait(() => Game.Child<Button>(count, "btnReceive").interactable && Game.Child<Text>(count, "btnReceive/Receive").text != "", 20), "spin stopped, total shown");
        // The server's record of today's spin, read after the spin. Its Status is 1 until the
        // total is received.
        TurntableDay day = Game.Server.State.Turntables[Me.Uin];
        Assert.Equal(1, day.Status);
        // FreeResult is a comma-separated list. Field 3 is the second wheel's prize, shown in the
        // light of that wheel. For "a,b,c,d", the light shows d.
        Assert.True(Game.Wait(() => Game.Child<Text>(second, "TurntableBg/Flash/CommodityLight/Nub").text == day.FreeResult.Split(',')[3], 10), "second wheel's prize shown");
        // The receive button shows the same total the server will pay.
        Assert.Equal(day.Total.ToString(), Game.Child<Text>(count, "btnReceive/Receive").text);
        // Both wheels' animations have ended: the reward shows the first wheel's award plus the second's.
        string[] free = day.FreeResult.Split(',');
        // Image1 shows field 1 plus field 3. For "a,100,c,50", it shows 150: the first wheel's
        // award plus the second's.
        Assert.Equal((uint.Parse(free[1]) + uint.Parse(free[3])).ToString(), Game.Child<Text>(count, "Image1/Nub").text);
        Game.Tap(count, "btnReceive");
        // The whole total is paid, bonus included, on top of the coins read before the spin.
        Assert.True(Game.Wait(() => Me.Coin == coin + day.Total, 10), "spin total paid");
        // Receiving moves the record's Status from 1 to 3.
        Assert.Equal(3, day.Status);
        // Then the welfare and the paid wheel, whose spin asks for a payment: not paid.
        PayTurntableLayout pay = Game.Child<PayTurntableLayout>(win, "window/PayTurntable/TurntableGreen");
        // The paid wheel is offered only after the received total; the wait of 20 covers the move
        // to the paid wheels.
        Assert.True(Game.Wait(() => Game.Active(pay, "Circle") && Game.Child<Button>(pay, "Circle").interactable, 20), "paid wheel offered");
        // After the move to the paid wheels and the VIP effect, the price shows and the pay button is on.
        Assert.True(Game.Wait(() => Game.Active(win, "window/PayVIP/Money"), 20), "price shown after the VIP effect");
        Assert.True(Game.Child<Button>(pay, "Circle").interactable);
        // SetRealName returns the previous real-name status. The tap runs with Adult, and the old
        // status is put back after the notice.
        uint idStatus = ShopTests.SetRealName((uint)RealNameStatus.Adult);
        Game.Tap(pay, "Circle");
        // Answering this notice ends the pay attempt without a payment.
        AnswerNotice(2069, "btnConfirm");
        ShopTests.SetRealName(idStatus);
        // The Status is still 3, which shows that the paid tap changed nothing in the day's
        // record.
        Assert.Equal(3, day.Status);
        Close(win);
    }

    [Fact]
    public void BoCakeRollOfThreeFoursWinsAndTakesItsReward()
    {
        Game.ToHall();
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnBoCake"), 10), "BoCake button shown");
        // The coin count is read before the tickets and dice are set, so both rolls' prizes can be
        // added to it.
        uint coin = Me.Coin;
        lock (Game.Server.State.Lock)
        {
            // Three tickets are set, so one roll leaves 2 and the second roll still has a ticket
            // to use.
            Game.Server.State.BoCakeTickets[Me.Uin] = 3;
            // The server rolls these dice next: three fours and 1, 2, 3. That is the result the
            // window shows as No4.
            Game.Server.State.BoCakeNextDice = new[] { 4, 4, 4, 1, 2, 3 };
        }
        Game.Tap(hall, "btnBoCake");
        Assert.True(Game.Wait(() => Game.Find<BoCakeWindow>() != null, 5));
        BoCakeWindow win = Game.Find<BoCakeWindow>();
        // The window shows the 3 tickets set above only once the server's detail has arrived.
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/BowlListWin/BoLottery/MyLottery").text == "3", 10), "tickets shown");
        // Skip the dice animation, then roll.
        Game.Child<Toggle>(win, "window/BowlListWin/Pass").isOn = true;
        // The dice animation is skipped, so the roll goes straight to the result window.
        Game.Tap(win, "window/BowlListWin/BtnStart");
        Assert.True(Game.Wait(() => Game.Find<BoCakeResultWindow>() != null, 10), "result shown");
        BoCakeResultWindow result = Game.Find<BoCakeResultWindow>();
        Assert.True(Game.Wait(() => Game.Active(result, "window/No4"), 5), "three fours (No4) shown");
        // The prize is checked by name against the server's table entry for result 4, using the
        // same naming rule as Named.
        Assert.True(Game.Wait(() => Game.Child<Text>(result, "window/BoCakePaneldReward/Number").text == Named(Game.Server.State.BoCakeRewards[4]), 5), "prize named");
        // The roll has spent one of the three tickets.
        Assert.Equal("2", Game.Child<Text>(win, "window/BowlListWin/BoLottery/MyLottery").text);
        Game.Tap(result, "window/GameObject/btnConfirm");
        // Confirming the result takes the prize; three fours pay 1000.
        Assert.True(Game.Wait(() => Me.Coin == coin + 1000, 10), "three fours pay 1000");
        Assert.True(Game.Wait(() => result == null || !result.gameObject.activeInHierarchy, 5), "result closed");
        // The server marks the last roll as received once its prize is taken.
        Assert.True(Game.Server.State.BoCakeRolls.Last().Received);
        // two fours pay their own prize
        Game.Server.State.BoCakeNextDice = new[] { 4, 4, 1, 2, 3, 5 };
        // The dice for the second roll are already set: two fours with 1, 2, 3, 5.
        Game.Tap(win, "window/BowlListWin/BtnStart");
        // The result window is looked up again, because the first one has closed.
        Assert.True(Game.Wait(() => (result = Game.Find<BoCakeResultWindow>()) != null && Game.Active(result, "window/No2"), 10), "two fours (No2) shown");
        Game.Frames(2);
        Game.Tap(result, "window/GameObject/btnConfirm");
        // The coin count read at the start now has both prizes on it: 1000 + 200 = 1200.
        Assert.True(Game.Wait(() => Me.Coin == coin + 1200, 10), "two fours pay 200");
        // the award history names each result's prize
        Game.Tap(win, "window/BowlListWin/BtnAward");
        Assert.True(Game.Wait(() => Game.Find<BoCakeRewardWindow>() != null, 5));
        // The history's rows are matched by name in any order. Each of the two names must appear
        // in some row.
        string[] named = { Named(Game.Server.State.BoCakeRewards[2]), Named(Game.Server.State.BoCakeRewards[4]) };
        Assert.True(Game.Wait(() => named.All(n => Object.FindObjectsOfType<BoCakeRewardItem>().Any(i => Game.Child<Text>(i, "AwardText").text == n)), 10), "history named");
        Close(Game.Find<BoCakeRewardWindow>());
        Close(win);
    }

    [Fact]
    public void GoldCallingTenDrawsPayTheirPrizesAndShowThem()
    {
        Game.ToHall();
        lock (Game.Server.State.Lock)
            Game.Server.State.GoldCards[Me.Uin] = 12;
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnGoldCalling"), 10), "gold calling button shown");
        // The coin count before the draws is the lower bound the ten prizes are checked against.
        uint coin = Me.Coin;
        Game.Tap(hall, "btnGoldCalling");
        Assert.True(Game.Wait(() => Game.Find<GoldCallingWindow>() != null, 5));
        GoldCallingWindow win = Game.Find<GoldCallingWindow>();
        // The twelve prizes are named.
        Assert.True(Game.Wait(() => win.GetComponentsInChildren<GoldCallingLotteryItem>().Select(i => i._awardText.text)
            .SequenceEqual(Game.Server.State.GoldPrizes.Select(Named)), 10), "prizes listed by name");
        // Twelve lucky cards: enough for ten draws.
        Assert.True(Game.Wait(() => Game.Child<Button>(win, "window/LuckDraw/ButtonLayout/TenBtn").interactable
            && !Game.Active(win, "window/LuckDraw/ButtonLayout/TenBtn/NotUsed"), 10), "ten draws offered");
        // Tapping TenBtn asks the server for ten draws at once.
        Game.Tap(win, "window/LuckDraw/ButtonLayout/TenBtn");
        // The wait of 60 is the longest in this file; it covers the ten draws' animation before
        // the prize window opens.
        Assert.True(Game.Wait(() => Game.Find<GoldCallingRewardWindow>() != null, 60), "prizes shown");
        // Ten cards are spent: 12 - 10 = 2.
        Assert.Equal(2u, Game.Server.State.GoldCards[Me.Uin]);
        // The total is checked only as a lower bound, at least 100 coins a draw, because the
        // prizes are picked by the server's draw.
        Assert.True(Me.Coin >= coin + 10 * 100, "ten prizes paid");
        // The client's count agrees with the server's 2 cards.
        Assert.Equal(2u, DataGoldCalling.Instance.LuckyCardNum);
        GoldCallingRewardWindow prizes = Game.Find<GoldCallingRewardWindow>();
        Game.Frames(2);
        // Each row names its prize.
        Assert.True(Game.Wait(() => Enumerable.Range(1, 10).All(i => Game.Child<Text>(prizes, "window/TableList/Viewport/Content/GoldCallingRewardItem" + i + "/QWText").text
            == Named(Game.Server.State.GoldPrizes[DataGoldCalling.Instance.DoResult.DoRewardList[i - 1]])), 10), "prizes named");
        Game.Tap(prizes, "window/btnConfirm");
        // The prize window is gone or hidden after the confirm tap.
        Assert.True(Game.Wait(() => prizes == null || !prizes.gameObject.activeInHierarchy, 5), "prizes closed");
        // Two cards left: the ten draws are greyed out.
        Assert.True(Game.Wait(() => Game.Active(win, "window/LuckDraw/ButtonLayout/TenBtn/NotUsed"), 10));
        Close(win);

        // A single draw of a prize that is no gold (diamonds) gives the buttons back when the wheel stops.
        uint[] goldPrizes = Game.Server.State.GoldPrizes;
        // All twelve prizes are set to the same reward id, so whichever slot the draw picks, the
        // gain is known: 2 diamonds, as checked below.
        Game.Server.State.GoldPrizes = Enumerable.Repeat(604u, 12).ToArray();
        // The prize table is put back in the finally block even when a check fails, so later tests
        // see the original prizes.
        try
        {
            uint diamond = Me.Diamond;
            Game.Tap(hall, "btnGoldCalling");
            // The window is found again, and it must be active, because the earlier window was
            // closed.
            Assert.True(Game.Wait(() => (win = Game.Find<GoldCallingWindow>()) != null && win.gameObject.activeInHierarchy, 5));
            Assert.True(Game.Wait(() => Game.Child<Button>(win, "window/LuckDraw/ButtonLayout/OneBtn").interactable, 10), "one draw offered");
            Game.Tap(win, "window/LuckDraw/ButtonLayout/OneBtn");
            // A single draw of the diamond reward pays 2 diamonds.
            Assert.True(Game.Wait(() => Me.Diamond == diamond + 2, 10), "the diamonds paid");
            // Right after the payment, while the wheel still turns, the single-draw button stays
            // off.
            Assert.False(Game.Child<Button>(win, "window/LuckDraw/ButtonLayout/OneBtn").interactable);
            // The button comes back on once the wheel has stopped.
            Assert.True(Game.Wait(() => Game.Child<Button>(win, "window/LuckDraw/ButtonLayout/OneBtn").interactable, 10), "draw offered again");
            // The single draw leaves 1 card, fewer than ten, so the ten-draw button stays greyed.
            Assert.True(Game.Active(win, "window/LuckDraw/ButtonLayout/TenBtn/NotUsed"));
            Close(win);
        }
        finally
        {
            Game.Server.State.GoldPrizes = goldPrizes;
        }
    }

    [Fact]
    public void PrizePoolWarChestOfTenNumbersPaysOnceOnly()
    {
        Game.ToHall();
        lock (Game.Server.State.Lock)
            Game.Server.State.PrizeChestsTaken.Remove((Me.Uin, 18u));
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnPrizePoolWar"), 10), "prize pool war button shown");
        // The coin count read here must grow by exactly the chest's 5000 and no more, even after
        // the second try.
        uint coin = Me.Coin;
        // The draw is set one hour ahead, so no draw takes place during the test and the countdown
        // can be checked. The using declaration restores the old draw time when the method ends.
        using var drawAt = new DrawAt(System.DateTime.Now.AddHours(1));
        // Ten numbers of the lower war bought earlier (numbers are bought by payment).
        lock (Game.Server.State.Lock)
        {
            // Ten numbers held is what the chest asks for, so the chest can be opened.
            Game.Server.State.PrizeNumbers[(Me.Uin, 18u)] = Enumerable.Range(1, 10).Select(n => (uint)n).ToList();
        }
        Game.Tap(hall, "btnPrizePoolWar");
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarWindow>() != null, 5));
        PrizePoolWarWindow win = Game.Find<PrizePoolWarWindow>();
        // The expected pool text is made with the formatting the window uses, so the comparison
        // does not depend on that format's output.
        string pool = 100000u.formateMoney(GlobalTool.FormateMoneyType.TypeChinessForShort);
        // The lower war's pool shows 100000, formatted as above.
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/WinBack/Pool/PoolGoldTotal").text == pool, 10), "pool shown");
        // each tier's second prize is shown by its item
        Assert.True(Game.Wait(() => win.GetComponentsInChildren<PrizePoolWarItem>().Select(i => Game.Child<Text>(i, "RewardObject/Reward").text)
            .SequenceEqual(new uint[] { 601, 602, 603 }.Select(id => "x" + Game.Server.State.Rewards[id].diamond)), 10), "second prizes shown");
        // the countdown to the draw
        System.TimeSpan toDraw = Game.Server.State.PrizeDrawTime - System.DateTime.Now;
        // The countdown text is read once, after the remaining time was measured above.
        string shown = Game.Child<Text>(win, "window/WinBack/NameBack/CountDown/TimeText").text;
        Assert.True(Game.Active(win, "window/WinBack/NameBack/CountDown"));
        // The text is written in whole seconds at an earlier frame, so it may lie slightly above
        // or below the time measured here. A range of 5 s less to 2 s more is accepted, for
        // example 00:59:58 for a draw about an hour ahead.
        Assert.InRange(System.TimeSpan.ParseExact(shown, @"hh\:mm\:ss", null), toDraw - System.TimeSpan.FromSeconds(5), toDraw + System.TimeSpan.FromSeconds(2));
        // Buying one number goes on to the payment: not paid.
        Assert.True(Game.Wait(() => Game.Active(win, "window/WinBack/ButtonLayout/btnOne"), 10), "buying offered");
        // The real-name status is set to Adult for the payment attempts, and the old value is put
        // back after them.
        uint idStatus = ShopTests.SetRealName((uint)RealNameStatus.Adult);
        Game.Tap(win, "window/WinBack/ButtonLayout/btnOne");
        // Answering this notice ends the attempt without a payment.
        AnswerNotice(2069, "btnConfirm");
        // The senior war's two offers go on to the payment too.
        Game.Child<Toggle>(win, "window/WinBack/ToggGroup/ToggSenior").isOn = true;
        // The senior war's pool is 1000000.
        string seniorPool = 1000000u.formateMoney(GlobalTool.FormateMoneyType.TypeChinessForShort);
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/WinBack/Pool/PoolGoldTotal").text == seniorPool, 10), "senior pool shown");
        // Each of the senior war's two offers ends at the same notice.
        foreach (string buy in new[] { "btnOne", "btnSix" })
        {
            Game.Tap(win, "window/WinBack/ButtonLayout/" + buy);
            AnswerNotice(2069, "btnConfirm");
        }
        // Switching back to the primary tab restores the lower pool's text.
        Game.Child<Toggle>(win, "window/WinBack/ToggGroup/ToggPrimary").isOn = true;
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/WinBack/Pool/PoolGoldTotal").text == pool, 10), "lower pool shown");
        ShopTests.SetRealName(idStatus);
        // The number list still holds the 10 numbers, so none of the three buy taps added a
        // number.
        Assert.Equal(10, Game.Server.State.PrizeNumbers[(Me.Uin, 18u)].Count);
        Game.Tap(win, "window/WinBack/Down/btnChest");
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarBoxWindow>() != null, 5));
        PrizePoolWarBoxWindow box = Game.Find<PrizePoolWarBoxWindow>();
        // btnNoReceive is hidden while the chest can still be opened.
        Assert.True(Game.Wait(() => !Game.Active(box, "window/btnNoReceive"), 5), "chest can be opened");
        // extra is the chest reward's diamonds from the server's table; the diamond count is read
        // before the claim.
        uint extra = Game.Server.State.Rewards[Game.Server.State.PrizeChestReward].diamond, diamond = Me.Diamond;
        // The chest's second prize shows the same diamond count the claim will pay.
        Assert.True(Game.Wait(() => Game.Child<Text>(box.GetComponentInChildren<PrizePoolWarAwardBoxItem>(), "Prize/Prize2/QWText").text == "x" + extra, 10), "chest's second prize shown");
        Game.Tap(box, "window/btnReceive");
        // The claim pays 5000 coins and the extra diamonds together.
        Assert.True(Game.Wait(() => Me.Coin == coin + 5000 && Me.Diamond == diamond + extra, 10), "chest paid");
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarRewardWindow>() != null, 5), "reward shown");
        PrizePoolWarRewardWindow reward = Game.Find<PrizePoolWarRewardWindow>();
        // The reward window lists the coins, as a language prefix plus 5000, and then the diamond
        // reward by its name. The failure message shows what was listed instead.
        Assert.True(Game.Wait(() => Prizes(reward).SequenceEqual(new[] { LanguageManager.getValueEx(2047) + 5000, Named(Game.Server.State.PrizeChestReward) }), 5),
            "chest's coins and diamonds named: " + string.Join(",", Prizes(reward)));
        Game.Frames(2);
        // Confirming closes the reward window, which took the chest window's place.
        Game.Tap(reward, "window/btnConfirm");
        // The reward took the chest window's place; opened again, the chest is taken and a second try is refused.
        Assert.True(Game.Wait(() => reward == null, 5), "reward closed");
        // The chest window is opened again, and the check below reads its state after two frames.
        Game.Tap(win, "window/WinBack/Down/btnChest");
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarBoxWindow>() != null, 5));
        box = Game.Find<PrizePoolWarBoxWindow>();
        Game.Frames(2);
        // The chest now shows as taken.
        Assert.True(Game.Active(box, "window/btnNoReceive"), "chest taken");
        // Refused: the reward window comes with nothing in it, and nothing is paid.
        Game.Tap(box, "window/btnReceive");
        // A refused claim still opens the reward window.
        Assert.True(Game.Wait(() => Game.Find<PrizePoolWarRewardWindow>() != null, 5));
        // The reward list of the refused claim is empty.
        Assert.Empty(DataPrizePoolWar.Instance.PrizePoolWarReward.OtherRewardList);
        // The coins are unchanged since the first claim: the chest paid once only.
        Assert.Equal(coin + 5000, Me.Coin);
        reward = Game.Find<PrizePoolWarRewardWindow>();
        Game.Frames(2);
        // The empty reward window is confirmed too, so the prize-pool window is left alone before
        // it is closed.
        Game.Tap(reward, "window/btnConfirm");
        Assert.True(Game.Wait(() => reward == null, 5), "reward closed");
        Close(win);
    }

    /// <summary>The prize-pool wars draw at the time given until disposed, then at their draw time again.</summary>
    sealed class DrawAt : System.IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor's body, so the old draw time is saved
        /// before the constructor replaces it.
        /// </summary>
        readonly System.DateTime _was = Game.Server.State.PrizeDrawTime;
        /// <summary>
        /// The draw time is written under State.Lock, as the tests do for the server's other
        /// records.
        /// </summary>
        public DrawAt(System.DateTime at) { lock (Game.Server.State.Lock) Game.Server.State.PrizeDrawTime = at; }
        /// <summary>
        /// Dispose writes the saved time back, so the draws return to their usual time.
        /// </summary>
        public void Dispose() { lock (Game.Server.State.Lock) Game.Server.State.PrizeDrawTime = _was; }
    }

    /// <summary>What the prize-pool war's reward window names.</summary>
    static string[] Prizes(PrizePoolWarRewardWindow w) => w.GetComponentsInChildren<PrizePoolWarRewardItem>().Select(i => Game.Child<Text>(i, "Number").text).ToArray();

    /// <summary>Numbers held in the lower war (two of the player's, one of another's) and its draw a few seconds ahead: the
    /// window shows the drawn number; the award window lists the player's wins, its claim pays them and names the prizes,
    /// and then they are received; the name list shows the three winners.</summary>
    [Fact]
    public void PrizePoolWarDrawsItsWinnersShowsThemAndPaysTheClaim()
    {
        // Starts from the hall, so the war window can be opened from its hall button.
        Game.ToHall();
        State st = Game.Server.State;
        // A second account holds the third number, so the draw has a winner who is not the player.
        Account rival = st.Create(1, "prize-war-rival", "prize-war-rival");
        // Two seven-digit numbers of the player's own. The drawn number is one of the three, so
        // each of these wins either the grand prize or the first prize.
        uint[] mine = { 1234567, 2345678 };
        // The draw time, a few seconds ahead. Its date is also the first field of each expected
        // win row.
        System.DateTime at = System.DateTime.Now.AddSeconds(4);
        lock (st.Lock)
        {
            // The player's and the rival's numbers are both put under the lower war's key 18.
            st.PrizeNumbers[(Me.Uin, 18u)] = mine.ToList();
            st.PrizeNumbers[(rival.Uin, 18u)] = new[] { 3456789u }.ToList();
        }
        // Until disposed, the draw takes place at the chosen time, four seconds ahead, so the
        // window first counts down and then shows the result.
        using var drawAt = new DrawAt(at);
        // Opened waits for the hall button, taps it and runs three frames before returning the
        // window.
        PrizePoolWarWindow win = Opened<PrizePoolWarWindow>("btnPrizePoolWar");
        Assert.True(Game.Wait(() => Game.Active(win, "window/WinBack/NameBack/CountDown"), 5), "counting down to the draw");
        // Joins the seven digit cells NubBack1 to NubBack7 into one string. Cells showing 1 to 7
        // give "1234567".
        string Drawn() => string.Concat(Enumerable.Range(1, 7).Select(i => Game.Child<Text>(win, "window/WinBack/NameBack/PrizeNumberText/NubBack" + i + "/Number").text));
        // The drawn number must be one of the three held numbers. Which one is up to the server's
        // draw, so the test works for any of them.
        Assert.True(Game.Wait(() => Game.Active(win, "window/WinBack/NameBack/PrizeNumberText") && new[] { "1234567", "2345678", "3456789" }.Contains(Drawn()), 10),
            "drawn number shown: " + Drawn());
        // After the draw the countdown is hidden.
        Assert.False(Game.Active(win, "window/WinBack/NameBack/CountDown"));

        // The drawn number won the grand prize, the other two the first prize: the pool's share in coins and the tier's second prize.
        int Tier(uint n) => n.ToString() == Drawn() ? 0 : 1;
        // The tier's share is in parts of 10000 of the war's pool, with integer division. For
        // example, a pool of 100000 and a share of 2500 give 25000 coins.
        uint Coins(uint n) => st.PrizePools[18] * st.PrizeTiers[Tier(n)].share / 10000;
        // Diamonds are the tier's reward taken from the server's reward table.
        uint Diamonds(uint n) => st.Rewards[st.PrizeTiers[Tier(n)].reward].diamond;
        // One expected award row: the draw's day, the tier's name, the number, its coins and its
        // diamonds, joined by "|".
        string Win(uint n) => string.Join("|", at.ToString("yyyyMMdd"), LanguageManager.getValueEx(10550001 + Tier(n)), n, Coins(n), Diamonds(n));
        // Reads each award row's five texts joined by "|" and sorts the rows, so the order the
        // window lists them in does not matter.
        string[] Wins(PrizePoolWarAwardWindow w) => w.GetComponentsInChildren<PrizePoolWarAwardItem>()
            .Select(i => string.Join("|", new[] { "Rank", "Name", "Score", "Prize/Prize1/QWText", "Prize/Prize2/QWText" }.Select(c => Game.Child<Text>(i, c).text))).OrderBy(x => x).ToArray();
        // Only the player's two numbers are expected in his award list, not the rival's number.
        string[] want = mine.Select(Win).OrderBy(x => x).ToArray();
        Game.Tap(win, "window/WinBack/Down/btnExchangeAward");
        PrizePoolWarAwardWindow award = null;
        // The wait checks the window and its rows together, so rows still empty or from an earlier
        // state keep it waiting.
        Assert.True(Game.Wait(() => (award = Game.Find<PrizePoolWarAwardWindow>()) != null && Wins(award).SequenceEqual(want), 5), "wins listed");
        // The counts are read just before the claim, so the sums below must be paid on top of
        // them.
        uint coin = Me.Coin, diamond = Me.Diamond;
        // The claim pays the sum of both wins: the coins of the drawn number's tier and those of
        // the other tier added together.
        uint coins = (uint)mine.Sum(n => Coins(n)), diamonds = (uint)mine.Sum(n => Diamonds(n));
        Game.Tap(award, "window/btnReceive");
        PrizePoolWarRewardWindow reward = null;
        // The reward window names the coins as one summed amount and the diamonds as the Diamond
        // item's name x the sum.
        Assert.True(Game.Wait(() => (reward = Game.Find<PrizePoolWarRewardWindow>()) != null
            && Prizes(reward).SequenceEqual(new[] { LanguageManager.getValueEx(2047) + coins, st.BagItems[State.DiamondItem].Name + "x" + diamonds }), 5), "claim's prizes named");
        // Both sums reach the server's purse.
        Assert.True(Game.Wait(() => Me.Coin == coin + coins && Me.Diamond == diamond + diamonds, 5), "wins paid");
        Game.Frames(2);
        Game.Tap(reward, "window/btnConfirm");
        // The reward window is gone after the confirm tap.
        Assert.True(Game.Wait(() => reward == null, 5), "reward closed");
        // Opened again: nothing left to claim, the wins in the history.
        Game.Tap(win, "window/WinBack/Down/btnExchangeAward");
        // A second claim has nothing left: NoData is shown.
        Assert.True(Game.Wait(() => (award = Game.Find<PrizePoolWarAwardWindow>()) != null && Game.Active(award, "window/NoData"), 5), "nothing to claim");
        // With nothing to claim, the receive button is hidden.
        Assert.False(Game.Active(award, "window/btnReceive"));
        // The ToggOld tab lists the wins already received, the same rows as before the claim.
        TapTabs(award, "window/ToggleGroup", "ToggOld");
        Assert.Equal(want, Wins(award));
        Close(award);

        // The name list shows the draw's winners across all accounts, the rival included.
        Game.Tap(win, "window/WinBack/Down/btnNameList");
        PrizePoolWarNameWindow names = null;
        // Only rows whose object names start with "NoticeItemCellInstance" count. Each row is read
        // as uin|number|tier text.
        string[] Winners() => names.GetComponentsInChildren<PrizePoolWarAwardNameItem>().Where(c => c.name.StartsWith("NoticeItemCellInstance"))
            .Select(c => string.Join("|", new[] { "UseText", "WarText", "Text" }.Select(t => Game.Child<Text>(c, t).text))).ToArray();
        // At least one row has to be shown before the scrolling starts.
        Assert.True(Game.Wait(() => (names = Game.Find<PrizePoolWarNameWindow>()) != null && Winners().Length > 0, 5), "a winner shown");
        // One row fits the list's view: the others come as it scrolls.
        var seen = new System.Collections.Generic.HashSet<string>(Winners());
        // Drags the list and gathers the rows seen after each step, stopping once three different
        // rows have been seen, since one row fits the view.
        Game.DragUntil(Game.Child<ScrollRect>(names, "window/TableView"), () => { seen.UnionWith(Winners()); return seen.Count >= 3; });
        // Formats one name-list row as uin, number and tier name joined by "|", matching how
        // Winners reads each row.
        string Winner(uint uin, uint n) => uin + "|" + n + "|" + LanguageManager.getValueEx(10550001 + Tier(n));
        // Both sides are sorted, so the order in which the rows scrolled into view does not
        // matter.
        Assert.Equal(new[] { Winner(Me.Uin, mine[0]), Winner(Me.Uin, mine[1]), Winner(rival.Uin, 3456789) }.OrderBy(x => x), seen.OrderBy(x => x));
        Close(names);
        Close(win);
    }

    /// <summary>No hall button opens the minesweeper: the server's function pointer (ads, more games) does, through FuncJump.</summary>
    [Fact]
    public void MinesweeperOpenedByFunctionJumpShowsThePoolAndAnEmptyRecord()
    {
        // The minesweeper needs only the hall, since it is opened through FuncJump rather than a
        // hall button.
        Game.ToHall();
        // Removes this player's envelopes, so the record counts no sends from earlier tests.
        lock (Game.Server.State.Lock)
            Game.Server.State.Envelopes.RemoveAll(e => e.Uin == Me.Uin);
        // The jump string names the window to open, in the same form the server's function pointer
        // uses.
        FuncJumpManager.Instance.FuncJump("200|MinesweeperWindow");
        Assert.True(Game.Wait(() => Game.Find<MinesweeperWindow>() != null, 5));
        MinesweeperWindow win = Game.Find<MinesweeperWindow>();
        // The send button becomes interactable once the window's detail has arrived, so the data
        // checks below run on filled lists.
        Assert.True(Game.Wait(() => Game.Child<Button>(win, "window/LeftObject/btnOut").interactable, 10), "send offered once the detail came");
        // The send amounts offered are the server's list.
        Assert.Equal(Game.Server.State.MineAmounts, DataMinesweeper.Instance.RedEnvelopeAmount);
        // The pool lists the server's envelopes in the server's order, compared by id.
        Assert.Equal(Game.Server.State.Envelopes.Select(e => e.Id), DataMinesweeper.Instance.RedEnvelopePool.Select(e => e.RedEnvelopeId));
        // The ranking includes the player.
        Assert.Contains(DataMinesweeper.Instance.MinesweeperRank, x => x.Uin == Me.Uin);
        // Nothing sent yet: the record is empty.
        Game.Tap(win, "window/LeftObject/btnRecord");
        Assert.True(Game.Wait(() => Game.Find<MinesweeperRecordWindow>() != null, 5));
        MinesweeperRecordWindow record = Game.Find<MinesweeperRecordWindow>();
        // The record's count line is the language format filled with 0.
        Assert.True(Game.Wait(() => Game.Child<Text>(record, "window/RecordNub").text == string.Format(LanguageManager.getValueEx(10560023), 0), 10), "empty record");
        // Nothing has been received, so the received total shows "0".
        Assert.Equal("0", Game.Child<Text>(record, "window/ReceiveNub/Text").text);
        Close(record);
        Close(win);
    }

    [Fact]
    public void CheckInSignInNeedsAShareOfYesterday()
    {
        Game.ToHall();
        // Yesterday's period key, built the same way as Period(1).
        int yesterday = int.Parse(System.DateTime.Today.AddDays(-1).ToString("yyyyMMdd"));
        lock (Game.Server.State.Lock)
            Game.Server.State.CheckIns.Remove((Me.Uin, 15u, yesterday));
        CheckInGameWindow win = OpenCheckIn();
        CheckInDay2 day2 = Game.Child<CheckInDay2>(win, Day2);
        // The Day2 board is yesterday's: its text is the language format filled with yesterday's
        // key.
        Assert.True(Game.Wait(() => Game.Child<Text>(day2, "People/Text").text == string.Format(LanguageManager.getValueEx("10540016"), yesterday), 10), "yesterday's board");
        // Without a share of yesterday, tapping Buy gives the notice answered below instead of a
        // sign-in.
        Game.Tap(day2, "Buy");
        AnswerNotice(10540011, "btnConfirm");
        // With a share bought yesterday the sign-in goes through.
        lock (Game.Server.State.Lock)
            Game.Server.State.CheckIns[(Me.Uin, 15u, yesterday)] = new CheckInEntry { Bought = 1 };
        // The server's record was changed behind the window's back, so the coin tab asks again and
        // the board reads the new share.
        RetapGold(win);
        // The board now waits for the sign-in.
        Assert.True(Game.Wait(() => Game.Child<Text>(day2, "Enroll/QWText").text == LanguageManager.getValueEx(10540002), 10), "waiting for sign-in");
        // The same Buy button now signs in.
        Game.Tap(day2, "Buy");
        // After signing in, BuyAfter replaces Buy.
        Assert.True(Game.Wait(() => Game.Active(day2, "BuyAfter") && !Game.Active(day2, "Buy"), 10), "signed in");
        Assert.Equal(LanguageManager.getValueEx(10540003), Game.Child<Text>(day2, "Enroll/QWText").text);
        // The server marks yesterday's share as signed in.
        Assert.True(Game.Server.State.CheckIns[(Me.Uin, 15u, yesterday)].SignedIn);
        // The help lists the most shares a day for each VIP level.
        Game.Tap(win, "window/ToggleList/Help");
        // The Help tab opens the help window over the check-in window.
        Assert.True(Game.Wait(() => Game.Find<CheckInHelpWindow>() != null, 5), "help shown");
        CheckInHelpWindow help = Game.Find<CheckInHelpWindow>();
        // The Image8 row of the help lists 5 as that VIP level's most shares a day.
        Assert.Equal("5", Game.Child<Text>(help, "window/TextView/Viewport/Content/Image8/Vip").text);
        Close(help);
        Close(win);
    }

    [Fact]
    public void CheckInBuyWithoutCoinsIsRefusedBeforeAsking()
    {
        Game.ToHall();
        // The coin count is read before the tap, so the check can show that nothing was paid.
        uint coin = Me.Coin;
        CheckInGameWindow win = OpenCheckIn();
        CheckInDay1 day1 = Game.Child<CheckInDay1>(win, Day1);
        Assert.True(Game.Wait(() => Game.Active(day1, "Buy"), 10), "Buy shown");
        // The price shown is more than the purse.
        Game.Child<Text>(day1, "Buy/Text1").text = (DataUser.Instance.coin + 1).ToString();
        Game.Tap(day1, "Buy");
        // The refusal comes as a notice, before any buy window opens.
        AnswerNotice(2053, "btnConfirm");
        // No buy window was opened.
        Assert.Null(Game.Find<CheckInGiveWindow>());
        // Nothing was paid.
        Assert.Equal(coin, Me.Coin);
        Close(win);
    }

    [Fact]
    public void CheckInPaysASignedInPeriodOnItsRewardDay()
    {
        Game.ToHall();
        // Two shares two days back, signed in for; another buyer's two not: his 2000 coins are the profit, 100 %.
        lock (Game.Server.State.Lock)
        {
            Game.Server.State.CheckIns[(Me.Uin, 15u, Period(2))] = new CheckInEntry { Bought = 2, SignedIn = true };
            Game.Server.State.CheckIns[(1u, 15u, Period(2))] = new CheckInEntry { Bought = 2 };
            Game.Server.State.CheckIns[(Me.Uin, 15u, Period(0))] = new CheckInEntry { Bought = 1 };
        }
        // The coin count is read after the records are set and before the window opens, because
        // opening the window is what pays.
        uint coin = Me.Coin;
        CheckInGameWindow win = OpenCheckIn();
        // The payout notice is a language prefix, then 4000, then a language suffix. 4000 is the
        // player's own 2000 paid back plus 2000 of profit at 100 %.
        string paid = LanguageManager.getValueEx(2008) + 4000 + LanguageManager.getValueEx(2047);
        Assert.True(Game.Wait(() => Notice() == paid, 10), "payout shown: " + Notice());
        // Confirming the notice is what the tests wait for before checking the client's purse.
        Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnConfirm");
        // The client's purse and the server's both grow by the 4000.
        Assert.True(Game.Wait(() => DataUser.Instance.coin == coin + 4000, 5), "purse grew by cost and profit");
        Assert.Equal(coin + 4000, Me.Coin);
        // Day3 uses the same component type as Day2.
        CheckInDay2 day3 = Game.Child<CheckInDay2>(win, Day3);
        // The board of the period two days back shows the paid state.
        Assert.True(Game.Wait(() => Game.Child<Text>(day3, "Enroll/QWText").text == LanguageManager.getValueEx(10540005), 10), "board paid");
        // The profit line is the language format filled with "100%": the other buyer's 2000
        // against the player's 2000.
        Assert.Equal(string.Format(LanguageManager.getValueEx(10540022), "100%"), Game.Child<Text>(day3, "Profit/QWText").text);
        // The record: that period paid with its profit, today's in progress.
        Game.Tap(win, "window/ToggleList/Record");
        Assert.True(Game.Wait(() => Game.Find<CheckInRecordWindow>() != null, 5));
        // Finds a record row by its period key as shown in the row's TimeText; the result is null
        // while no row shows that period.
        System.Func<int, CheckInRecordItem> row = p => Object.FindObjectsOfType<CheckInRecordItem>().FirstOrDefault(x => Game.Child<Text>(x, "TimeText").text == p.ToString());
        // Both rows must be listed: the paid period and today's.
        Assert.True(Game.Wait(() => row(Period(2)) != null && row(Period(0)) != null, 10), "rows listed");
        Assert.Equal(LanguageManager.getValueEx((uint)Language.historyItemState1), Game.Child<Text>(row(Period(2)), "State").text);
        // The row of the paid period shows 2000 as its reward: the profit, not the whole 4000.
        Assert.Equal("2000", Game.Child<Text>(row(Period(2)), "Reward/RewardText").text);
        // Today's row is in progress and shows the not-open state.
        Assert.Equal(LanguageManager.getValueEx((uint)Language.checkIn_NotOpen), Game.Child<Text>(row(Period(0)), "State").text);
        Close(Game.Find<CheckInRecordWindow>());
        Close(win);
    }

    [Fact]
    public void CheckInBuyOfAnotherPlayerShowsOnTheOpenBoard()
    {
        Game.ToHall();
        CheckInGameWindow win = OpenCheckIn();
        CheckInDay1 day1 = Game.Child<CheckInDay1>(win, Day1);
        // Today's board shows the language format filled with today's key.
        Assert.True(Game.Wait(() => Game.Child<Text>(day1, "Reward/Text").text == string.Format(LanguageManager.getValueEx(10540015), Period(0)), 10), "today's board");
        // The buyer count and pool are read from the board before the other player buys.
        uint number = uint.Parse(Game.Child<Text>(day1, "Number").text), pool = uint.Parse(Game.Child<Text>(day1, "Reward/TimeLabel").text);
        // A second connection with a new device id signs in as a different account. The using
        // block disposes it even when a check fails.
        using (OtherPlayer other = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N")))
        {
            // The other player's request is expected to return 0. It names today's period and 2
            // shares, with 2000 as its amount.
            Assert.Equal(0u, other.Do(1501, Period(0) + ",2", 2000));
            // The board already on screen updates without a new request: one more buyer and 2000
            // more in the pool.
            Assert.True(Game.Wait(() => Game.Child<Text>(day1, "Number").text == (number + 1).ToString()
                && Game.Child<Text>(day1, "Reward/TimeLabel").text == (pool + 2000).ToString(), 10), "buyers and pool updated");
            // The other account's record is removed, so later check-in counts do not include it.
            lock (Game.Server.State.Lock) Game.Server.State.CheckIns.Remove((other.Uin, 15u, Period(0)));
        }
        Close(win);
    }

    [Fact]
    public void CheckInLotteryTabBuysASharePaidInTickets()
    {
        Game.ToHall();
        lock (Game.Server.State.Lock)
        {
            // Clears today's record under key 17, the one the lottery tab's shares use, so the
            // purchase count starts at zero.
            Game.Server.State.CheckIns.Remove((Me.Uin, 17u, Period(0)));
            // Ten more tickets pay for exactly one share at the lottery price of 10.
            Me.Ticket += 10;
        }
        // The server's purse change is pushed to the client, so the window sees the new tickets.
        Game.Server.PushPurse(Me);
        uint ticket = Me.Ticket;
        CheckInGameWindow win = OpenCheckIn();
        Assert.True(Game.Wait(() => Game.Active(win, "window/ToggleList/Viewport/Content/ToggLottery"), 5), "lottery tab shown");
        // A single tab is passed, so TapTabs only checks that it alone is on; no page is checked.
        TapTabs(win, "window/ToggleList/Viewport/Content", "ToggLottery");
        CheckInDay1 day1 = Game.Child<CheckInDay1>(win, Day1);
        // On the lottery tab the board shows the Lotterys part and a price of 10 in tickets.
        Assert.True(Game.Wait(() => Game.Active(day1, "Lotterys") && Game.Child<Text>(day1, "Buy/Text2").text == "10" && Game.Active(day1, "Buy"), 10), "priced in tickets");
        Game.Tap(day1, "Buy");
        Assert.True(Game.Wait(() => Game.Find<CheckInGiveWindow>() != null, 5));
        CheckInGiveWindow give = Game.Find<CheckInGiveWindow>();
        Game.Tap(give, "window/Exchange/BtnAdd");
        Game.Tap(give, "window/BtnExchange");
        // One share is paid in tickets: 10 fewer.
        Assert.True(Game.Wait(() => Me.Ticket == ticket - 10, 10), "a share paid in tickets");
        // The board shows 1 of 5 bought.
        Assert.True(Game.Wait(() => Game.Child<Text>(day1, "Purchased").text == string.Format(LanguageManager.getValueEx(10540056), "1/5"), 10));
        Close(win);
    }

    [Fact]
    public void BoCakeWithoutTicketsOffersTheShopInsteadOfRolling()
    {
        Game.ToHall();
        // Zero tickets, so the start button cannot roll.
        lock (Game.Server.State.Lock)
            Game.Server.State.BoCakeTickets[Me.Uin] = 0;
        // The number of rolls is read before the tap, so a roll that went through would show as
        // one more.
        int rolls = Game.Server.State.BoCakeRolls.Count;
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnBoCake"), 10));
        Game.Tap(hall, "btnBoCake");
        Assert.True(Game.Wait(() => Game.Find<BoCakeWindow>() != null, 5));
        BoCakeWindow win = Game.Find<BoCakeWindow>();
        // The window shows the 0 tickets once the server's detail has arrived.
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/BowlListWin/BoLottery/MyLottery").text == "0", 10), "no tickets shown");
        Game.Tap(win, "window/BowlListWin/BtnStart");
        // The notice is answered with Cancel, so the shop it offers is not opened.
        AnswerNotice(10580002, "btnCancel");
        // No roll was added to the server's list.
        Assert.Equal(rolls, Game.Server.State.BoCakeRolls.Count);
        Close(win);
    }

    [Fact]
    public void DailyTaskDrawSpendsActivityAndPaysTheSlot()
    {
        Game.ToHall();
        lock (Game.Server.State.Lock)
            Game.Server.State.DailyDraws.Remove(Me.Uin);
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, "btnDailyTaskRevision"), 10));
        Game.Tap(hall, "btnDailyTaskRevision");
        Assert.True(Game.Wait(() => Game.Find<DailyTaskRevisionWindow>() != null, 5));
        DailyTaskRevisionWindow win = Game.Find<DailyTaskRevisionWindow>();
        // The ten prizes must be read before the draw tab is opened.
        Assert.True(Game.Wait(() => DataDailyTaskRevision.Instance.RewardList.Count == 10, 10), "prizes read");
        // The draw tab, opened on the first opening, lays out a slot for each prize.
        Assert.False(Game.Active(win, "window/LuckDraw"));
        // Turning the draw toggle on opens the draw page in the daily task's place.
        Game.Child<Toggle>(win, "window/ToggGroup/ToggLuckDraw").isOn = true;
        Assert.False(Game.Active(win, "window/DailyTask"));
        LuckDrawPanel draw = Game.Child<LuckDrawPanel>(win, "window/LuckDraw");
        // The slots name the server's prizes in the server's order.
        Assert.True(Game.Wait(() => draw.GetComponentsInChildren<LotteryItem>().Select(i => Game.Child<Text>(i, "QWText").text)
            .SequenceEqual(Game.Server.State.DailyDrawRewards.Select(Named)), 10), "each slot names its prize");
        // 20 activity against a need of 20 allows exactly one draw.
        Assert.True(Game.Wait(() => Game.Child<Text>(draw, "LotteryBtn/Nub").text == "20/20", 10), "activity for one draw");
        // All three balances are read, since the drawn slot's prize may pay any of them.
        uint coin = Me.Coin, diamond = Me.Diamond, ticket = Me.Ticket;
        Game.Tap(draw, "LotteryBtn");
        // The server records one slot drawn for the player.
        Assert.True(Game.Wait(() => Game.Server.State.DailyDraws[Me.Uin].Count == 1, 10), "one slot drawn");
        // The slot index the server picked; it chooses the expected prize below.
        int slot = Game.Server.State.DailyDraws[Me.Uin][0];
        var prize = Game.Server.State.Rewards[Game.Server.State.DailyDrawRewards[slot]];
        // Each balance grows by the prize's field, and a field the prize does not set adds 0.
        Assert.True(Game.Wait(() => Me.Coin == coin + prize.coin && Me.Diamond == diamond + prize.diamond && Me.Ticket == ticket + prize.ticket, 5));
        // The toast text is a language prefix followed by the prize's name.
        string won = LanguageManager.getValueEx(2126) + Named(Game.Server.State.DailyDrawRewards[slot]);
        Assert.True(Game.Wait(() => BagTests.Toasts().Contains(won), 10), "the toast names the prize");
        // The draw spent the whole 20: 20 - 20 = 0.
        Assert.True(Game.Wait(() => Game.Child<Text>(draw, "LotteryBtn/Nub").text == "0/20", 10), "activity spent");
        // The client's draw list holds just the drawn slot.
        Assert.Equal(new[] { slot }, DataDailyTaskRevision.Instance.DrawList);
        // The window is closed so the second part can open it again and read the changed draws.
        Close(win);

        // Slots 2 and 0 taken: the wheel starts at slot 1 and, to stop on slot 4, passes over the
        // taken slot 2, which is not on the wheel.
        uint need = Game.Server.State.DailyDrawNeed;
        // Two slots are taken, the need is lowered to 5, and the server's next pick is fixed to
        // slot 4.
        lock (Game.Server.State.Lock)
        {
            Game.Server.State.DailyDraws[Me.Uin] = new List<int> { 2, 0 };
            Game.Server.State.DailyDrawNeed = 5;
            Game.Server.State.DailyDrawNextPick = 4;
        }
        // The finally block restores the need even if a check fails.
        try
        {
            // The test waits for the first draw's toast to go, so the toast list below holds only
            // the new one.
            Assert.True(Game.Wait(() => BagTests.Toasts().Count == 0, 10), "the first toast gone");
            Game.Tap(hall, "btnDailyTaskRevision");
            // The window is found again, and it must be active, since the first one was closed.
            Assert.True(Game.Wait(() => (win = Game.Find<DailyTaskRevisionWindow>()) != null && win.gameObject.activeInHierarchy, 5));
            Game.Child<Toggle>(win, "window/ToggGroup/ToggLuckDraw").isOn = true;
            draw = Game.Child<LuckDrawPanel>(win, "window/LuckDraw");
            // The button shows 10 against the new need of 5: the 20 activity less two draws at 5
            // each.
            Assert.True(Game.Wait(() => DataDailyTaskRevision.Instance.DrawList.SequenceEqual(new[] { 2, 0 })
                && Game.Child<Text>(draw, "LotteryBtn/Nub").text == "10/5", 10), "two slots taken");
            Game.Tap(draw, "LotteryBtn");
            string fourth = LanguageManager.getValueEx(2126) + Named(Game.Server.State.DailyDrawRewards[4]);
            Assert.True(Game.Wait(() => BagTests.Toasts().Count > 0, 10), "the wheel stopped");
            // Exactly one toast, naming slot 4's prize, shows that the wheel stopped on the slot
            // the server picked.
            Assert.Equal(new[] { fourth }, BagTests.Toasts());
            Close(win);
        }
        finally
        {
            // Only the need is put back here.
            Game.Server.State.DailyDrawNeed = need;
        }
    }

    [Fact]
    public void MinesweeperSendPutsARedEnvelopeInThePool()
    {
        Game.ToHall();
        // The coin count is read before sending, so the 10000 taken can be checked exactly.
        uint coin = Me.Coin;
        // The number of envelopes before sending; the new envelope makes it one more.
        int count = Game.Server.State.Envelopes.Count;
        FuncJumpManager.Instance.FuncJump("200|MinesweeperWindow");
        Assert.True(Game.Wait(() => Game.Find<MinesweeperWindow>() != null, 5));
        MinesweeperWindow win = Game.Find<MinesweeperWindow>();
        Assert.True(Game.Wait(() => Game.Child<Button>(win, "window/LeftObject/btnOut").interactable, 10), "send offered");
        Game.Tap(win, "window/LeftObject/btnOut");
        Assert.True(Game.Wait(() => Game.Find<MinesweeperOutWindow>() != null, 5));
        MinesweeperOutWindow send = Game.Find<MinesweeperOutWindow>();
        // Two frames run between the send window opening and the first tap on it.
        Game.Frames(2);
        // btnGold1 chooses 10000 coins, as the text checked next shows.
        Game.Tap(send, "window/Open/Gold/BetList/btnGold1");
        Assert.Equal("10000", Game.Child<Text>(send, "window/Open/Gold/Text").text);
        // btnRedNumber2 chooses 6 shares and btnPointNumber7 chooses mine point 7, as the two
        // texts checked next show.
        Game.Child<Toggle>(send, "window/Open/RedNumber/NumberList/btnRedNumber2").isOn = true;
        Game.Child<Toggle>(send, "window/Open/Point/PointList/btnPointNumber7").isOn = true;
        Assert.Equal("6", Game.Child<Text>(send, "window/Open/RedNumber/Text").text);
        Assert.Equal("7", Game.Child<Text>(send, "window/Open/Point/Text").text);
        // Sending asks the server to add the envelope.
        Game.Tap(send, "window/Open/btnMoneyIn");
        Assert.True(Game.Wait(() => Game.Server.State.Envelopes.Count == count + 1, 10), "envelope sent");
        // The server adds a new envelope at the end of its list, so Last is the one just sent.
        RedEnvelope mine = Game.Server.State.Envelopes.Last();
        // The server keeps the sender, the amount, the 6 shares and mine point 7 as chosen.
        Assert.Equal((Me.Uin, 10000u, 6u, 7u), (mine.Uin, mine.Amount, mine.Number, mine.Thunder));
        // The whole amount leaves the sender's purse when the envelope is sent.
        Assert.Equal(coin - 10000, Me.Coin);
        // Announced to the players: it joins the pool and the window prompts.
        Assert.True(Game.Wait(() => DataMinesweeper.Instance.RedEnvelopePool.Any(e => e.RedEnvelopeId == mine.Id), 10), "in the pool");
        // The window's Prompt is shown for the new envelope.
        Assert.True(Game.Active(win, "window/Prompt"));
        // The record lists it with the day it was sent.
        Game.Tap(win, "window/LeftObject/btnRecord");
        // The record needs time to fill its rows before they are checked.
        Assert.True(Game.Wait(() => Game.Find<MinesweeperRecordItem>() != null, 10), "record rows");
        // Every row shows today's day in the form year-month-day.
        Assert.All(Object.FindObjectsOfType<MinesweeperRecordItem>(), x => Assert.Equal(System.DateTime.Today.ToString("yyyy-MM-dd"), Game.Child<Text>(x, "TimeDay").text));
        // Its stepped tab asks the stepped list.
        MinesweeperRecordWindow rec = Game.Find<MinesweeperRecordWindow>();
        // The record opens on its Send tab.
        Assert.Equal("Send", On(rec, "window/ToggleGroup"));
        TapTabs(rec, "window/ToggleGroup", "Step");
        // The Step tab's total line shows its own language label.
        Assert.True(Game.Wait(() => Game.Child<Text>(rec, "window/ReceiveNub").text == LanguageManager.getValueEx(10560027) + ":", 5), "stepped list");
        Close(rec);
        // Another's envelope, put in the pool after mine; the window opened again lists three: the banker's, mine, his.
        RedEnvelope his = new RedEnvelope { Id = Game.Server.State.NextEnvelopeId(), Uin = 2, Nick = "Rich", Amount = 100000, Number = 5, Magnification = 150, Thunder = 7, SendTime = System.DateTime.Now };
        // The other player's envelope and 150000 more coins for the player are added together
        // under the lock.
        lock (Game.Server.State.Lock)
        {
            Game.Server.State.Envelopes.Add(his);
            Me.Coin += 150000;
        }
        // The coin change is pushed to the client, so the reopened window's purse matches the
        // server.
        Game.Server.PushPurse(Me);
        // The coin count is read again after the push, so the rob's share is checked against it.
        coin = Me.Coin;
        Close(win);
        FuncJumpManager.Instance.FuncJump("200|MinesweeperWindow");
        // The wait also checks the client's purse, so the rob below starts from the new amount.
        Assert.True(Game.Wait(() => (win = Game.Find<MinesweeperWindow>()) != null && DataMinesweeper.Instance.RedEnvelopePool.Count == 3 && DataUser.Instance.coin == coin, 10), "three in the pool");
        // Dragged to the third and robbed: a fifth of his 100000 coins (7 is his thunder point).
        Rob(win, his.Id);
        // With mine point 7 not hit, the share is a fifth of 100000: 20000.
        Assert.Equal(coin + 20000, Me.Coin);
        // The server records the player as the only taker so far.
        Assert.Equal(new[] { Me.Uin }, his.Robbed);
        // The filter's "can rob" choice is saved and shown.
        Game.Tap(win, "window/RightObject/btnSetting");
        Assert.True(Game.Wait(() => Game.Find<MinesweeperFilterWindow>() != null, 5));
        MinesweeperFilterWindow filter = Game.Find<MinesweeperFilterWindow>();
        // Two frames run before the filter's tabs are tapped.
        Game.Frames(2);
        TapTabs(filter, "window/ToggleGroup", "Can");
        // Saving applies the filter and closes the filter window.
        Game.Tap(filter, "window/btnSave");
        // The client keeps the saved choice right after the save.
        Assert.Equal(FilterType.Can, DataMinesweeper.Instance.CurFilterType);
        // The main window's filter line shows the chosen filter's language text.
        Assert.True(Game.Wait(() => Game.Child<Text>(win, "window/RightObject/FilterCondition/QWText").text == LanguageManager.getValueEx(10560011), 5), "filter shown");
        Close(win);
    }

    /// <summary>Drags the pool until the envelope's row shows; the row.</summary>
    static MinesweeperItem ShowRow(MinesweeperWindow win, uint id)
    {
        // The row is set inside the drag's condition, so it holds the found row when the drag
        // stops.
        MinesweeperItem row = null;
        // Rows without data are skipped, and only active rows count, so a row that is present but
        // not shown is not taken.
        Assert.True(Game.DragUntil(Game.Child<ScrollRect>(win, "window/RedEnvelopePool/TableView"),
            () => (row = Object.FindObjectsOfType<MinesweeperItem>().FirstOrDefault(x => x.data?.RedEnvelopeId == id && Game.Active(x, null))) != null), "the envelope's row shown");
        return row;
    }

    /// <summary>Drags the pool until the envelope's row shows, taps it and opens the envelope: a share won.</summary>
    static void Rob(MinesweeperWindow win, uint id)
    {
        // The pool is dragged until the envelope's row is shown.
        MinesweeperItem row = ShowRow(win, id);
        // One frame runs after the drag before the row is tapped.
        Game.Frames(1);
        // A null path taps the row itself rather than a child of it.
        Game.Tap(row, null);
        Assert.True(Game.Wait(() => Game.Find<MinesweeperOpenWindow>() != null, 5));
        // Opening the envelope takes one share of it.
        Game.Tap(Game.Find<MinesweeperOpenWindow>(), "window/RedEnvelopeDetail/ButtoOpen");
        // The result window shows its Win part when a share is won.
        Assert.True(Game.Wait(() => Game.Active(Game.Find<MinesweeperResultWindow>(), "window/Win"), 10), "won a share");
    }

    /// <summary>Opens the minesweeper from the hall (as the server's function pointer does) and waits for its detail.</summary>
    static MinesweeperWindow OpenMinesweeper()
    {
        Game.ToHall();
        // The window is opened through FuncJump, since no hall button opens it.
        FuncJumpManager.Instance.FuncJump("200|MinesweeperWindow");
        MinesweeperWindow win = null;
        // The window counts as open only once its send button is interactable, that is, once its
        // detail has arrived.
        Assert.True(Game.Wait(() => (win = Game.Find<MinesweeperWindow>()) != null && Game.Child<Button>(win, "window/LeftObject/btnOut").interactable, 10), "minesweeper open");
        return win;
    }

    /// <summary>Sends 10000 coins in 6 shares (five of 1666, the last 1670) with mine point 6 from the window's send page.</summary>
    static RedEnvelope SendEnvelope(MinesweeperWindow win)
    {
        // The 10000 the envelope costs is added first, so the send does not fail for want of
        // coins.
        lock (Game.Server.State.Lock) Me.Coin += 10000;
        Game.Server.PushPurse(Me);
        // The test waits until the client's purse matches the server's before sending.
        Assert.True(Game.Wait(() => DataUser.Instance.coin == Me.Coin, 5), "purse");
        // The envelope count before sending; the new envelope makes it one more.
        int count = Game.Server.State.Envelopes.Count;
        Game.Tap(win, "window/LeftObject/btnOut");
        MinesweeperOutWindow send = null;
        Assert.True(Game.Wait(() => (send = Game.Find<MinesweeperOutWindow>()) != null, 5));
        // Two frames run before the send page's buttons are tapped.
        Game.Frames(2);
        Game.Tap(send, "window/Open/Gold/BetList/btnGold1");
        Game.Child<Toggle>(send, "window/Open/RedNumber/NumberList/btnRedNumber2").isOn = true;
        // Mine point 6 is chosen, against 7 in the other send.
        Game.Child<Toggle>(send, "window/Open/Point/PointList/btnPointNumber6").isOn = true;
        Game.Tap(send, "window/Open/btnMoneyIn");
        Assert.True(Game.Wait(() => Game.Server.State.Envelopes.Count == count + 1, 10), "envelope sent");
        // The server adds a new envelope at the end of its list, so Last is the one just sent.
        return Game.Server.State.Envelopes.Last();
    }

    /// <summary>Six other players take the shares of the player's envelope while his window is open: the first five step on its mine.</summary>
    [Fact]
    public void MinesweeperSharesOfThePlayersEnvelopeReachHimAtOnce()
    {
        MinesweeperWindow win = OpenMinesweeper();
        // The pool unfiltered (a filter may be left from before): its rows are the pool's.
        Game.Tap(win, "window/RightObject/btnSetting");
        MinesweeperFilterWindow filter = null;
        Assert.True(Game.Wait(() => (filter = Game.Find<MinesweeperFilterWindow>()) != null, 5));
        Game.Frames(2);
        // "All" clears a filter an earlier test may have saved, so the pool's rows are the whole
        // pool.
        TapTabs(filter, "window/ToggleGroup", "All");
        Game.Tap(filter, "window/btnSave");
        // SendEnvelope tops the purse up by the envelope's cost before sending.
        RedEnvelope mine = SendEnvelope(win);
        // Six new accounts, one for each of the six shares, each with its own device id.
        OtherPlayer[] others = Enumerable.Range(0, 6).Select(i => new OtherPlayer(Game.Server.GamePort, "robber-" + System.Guid.NewGuid().ToString("N"))).ToArray();
        // The finally block disposes every connection and removes the player's envelopes, even
        // when a check fails.
        try
        {
            // The coin count after sending; the first taker's payment is checked against it.
            uint coin = Me.Coin;
            // The first taker's request is expected to return 0; it names the envelope by id, with
            // 15000 as its amount.
            Assert.Equal(0u, others[0].Do(2001, "1|" + mine.Id, 15000));
            // On the mine: the sender is told and paid 15000, the robber's name goes to the banner, the ranking follows; the pool keeps the envelope.
            Assert.True(Game.Wait(() => BagTests.Toasts().Contains(LanguageManager.getValueEx(10560019)) && DataUser.Instance.coin == coin + 15000, 5), "toast and purse");
            // The taker's nick is read from the server, so the banner check matches whatever nick
            // the account was given.
            string nick = Game.Server.State.Find(others[0].Uin).Nick;
            // A banner row counts only when it is active, shows the nick and has moved left of x =
            // 0, so the name is seen scrolling.
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<MinesweeperWinnerItem>().Any(x => Game.Active(x, null) && Game.Child<Text>(x, "Name").text == nick && x.transform.localPosition.x < 0), 5), "the robber's name scrolls across the banner");
            // The client's ranking already carries the player's new coin count.
            Assert.Contains(DataMinesweeper.Instance.MinesweeperRank, x => x.Uin == Me.Uin && x.Coin == coin + 15000);
            // The ranking's rows: the richest players with their coins, rows past the list hidden.
            Assert.Equal(Game.Server.State.Accounts.Values.OrderByDescending(x => x.Coin).Take(10).Select(x => x.Nick + " " + GlobalTool.formateMoney(x.Coin, GlobalTool.FormateMoneyType.TypeChinessForShort)),
                Object.FindObjectsOfType<MinesweeperRankItem>().OrderBy(x => x.index).Where(x => Game.Active(x, "GameObject")).Select(x => Game.Child<Text>(x, "GameObject/Name").text + " " + Game.Child<Text>(x, "GameObject/QWText").text));
            // After one share the envelope stays in the pool.
            Assert.Contains(DataMinesweeper.Instance.RedEnvelopePool, e => e.RedEnvelopeId == mine.Id);
            // The envelope's row is brought into view before the last shares are taken, so the
            // seats below can show its takers.
            ShowRow(win, mine.Id);
            // The other five takers each take a share, and each request is expected to return 0.
            foreach (OtherPlayer o in others.Skip(1))
                Assert.Equal(0u, o.Do(2001, "1|" + mine.Id, 15000));
            // The last share: the pool lists the shares taken and drops the envelope; the sender gets the taken message.
            AnswerNotice(10560020, "btnConfirm");
            // The client's list of takers is in the order the six took their shares.
            Assert.Equal(others.Select(o => o.Uin), DataMinesweeper.Instance.ReceiveList.Select(x => x.Uin));
            // Its row shown, its first four takers in the four seats.
            Assert.True(Game.Wait(() => Enumerable.Range(0, 4).All(i => Game.Active(win, "window/MinesweeperPeopleLayout/MinesweeperPeopleItem" + (i + 1) + "/GameObject")
                && Game.Child<Text>(win, "window/MinesweeperPeopleLayout/MinesweeperPeopleItem" + (i + 1) + "/GameObject/Text").text == Game.Server.State.Find(others[i].Uin).Nick), 5), "takers seated");
            // Once every share is taken, the envelope leaves the client's pool.
            Assert.True(Game.Wait(() => !DataMinesweeper.Instance.RedEnvelopePool.Any(e => e.RedEnvelopeId == mine.Id), 10), "dropped from the pool");
        }
        finally
        {
            // Each taker's connection is disposed.
            foreach (OtherPlayer o in others)
                o.Dispose();
            // The player's envelopes are removed, so they do not stay in the pool for later tests.
            lock (Game.Server.State.Lock) Game.Server.State.Envelopes.RemoveAll(e => e.Uin == Me.Uin);
        }
        // The window is closed after the cleanup, outside the finally block.
        Close(win);
    }

    /// <summary>The player's envelope, one share taken by the second player on its mine, left past its lifetime; a share the
    /// player takes of the second player's envelope: the rest comes back, and the record's three tabs list the shares.</summary>
    [Fact]
    public void MinesweeperEnvelopePastItsLifetimeComesBackAndTheRecordListsTheShares()
    {
        MinesweeperWindow win = OpenMinesweeper();
        // The server's lifetime setting is saved, so the finally block can put it back.
        uint life = Game.Server.State.MineLifetime;
        // The player's own envelopes and those he took shares of are removed, so the record lists
        // only what this test makes.
        lock (Game.Server.State.Lock) Game.Server.State.Envelopes.RemoveAll(e => e.Uin == Me.Uin || e.Robbed.Contains(Me.Uin));
        // The second player's connection, disposed in the finally block.
        OtherPlayer other = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            // A lifetime of 3 lets the envelope expire while the test runs.
            Game.Server.State.MineLifetime = 3;
            RedEnvelope mine = SendEnvelope(win);
            // The coin count after sending: the taker's 15000, the 2000 share and the returned
            // rest all add to it.
            uint coin = Me.Coin;
            // The second player takes a share and lands on the mine, which pays the sender 15000.
            Assert.Equal(0u, other.Do(2001, "1|" + mine.Id, 15000));
            // His envelope: 10000 in 5 shares of 2000, mine point 5.
            Assert.Equal(0u, other.Do(2001, "0|10000,5,5", 10000));
            // The server adds a new envelope at the end of its list, so Last is the second
            // player's.
            RedEnvelope his = Game.Server.State.Envelopes.Last();
            // The player takes a share of the second player's envelope.
            Rob(win, his.Id);
            // Past its lifetime: the expiry message, the rest (10000 - 1666) back in the purse, the pool drops it.
            AnswerNotice(10560024, "btnConfirm");
            // The purse grows by 15000 from the taker, 2000 from the share taken and 8334 of rest:
            // 10000 - 1666 for the one share taken before expiry.
            Assert.True(Game.Wait(() => DataUser.Instance.coin == coin + 15000 + 2000 + 8334 && !DataMinesweeper.Instance.RedEnvelopePool.Any(e => e.RedEnvelopeId == mine.Id), 5), "rest back");
            // The record: each row's envelope, taker, share, pay, and the count and coin of the shares taken before the return.
            Game.Tap(win, "window/LeftObject/btnRecord");
            // The record window is found right after the tap; each Tab check below then waits for
            // its content.
            MinesweeperRecordWindow rec = Game.Find<MinesweeperRecordWindow>();
            // The second player's nick and today's date are read once for all three tabs' checks.
            string nick = Game.Server.State.Find(other.Uin).Nick, today = System.DateTime.Today.ToString("yyyy-MM-dd");
            // Taps a tab, unless tab is null, and waits until the total's label, the total, the
            // client's rows and the count of rows dated today all match. The wait's message names
            // the tab, with Send for the tab the record opens on.
            void Tab(string tab, int label, string total, params string[] rows)
            {
                if (tab != null)
                    TapTabs(rec, "window/ToggleGroup", tab);
                // A row is compared as id, taker, share, pay, return count and return coin, in the
                // client's list order.
                Assert.True(Game.Wait(() => Game.Child<Text>(rec, "window/ReceiveNub").text == LanguageManager.getValueEx(label) + ":" && Game.Child<Text>(rec, "window/ReceiveNub/Text").text == total
                    && DataMinesweeper.Instance.SendRedEnvelopeList.Select(x => string.Join(",", x.RedEnvelopeInfo.RedEnvelopeId, x.ReceiveInfo.PlayerName, x.ReceiveInfo.ReceiveAmount, x.ReceiveInfo.PayAmount, x.ReturnNum, x.ReturnCoin)).SequenceEqual(rows)
                    && Object.FindObjectsOfType<MinesweeperRecordItem>().Count(x => Game.Child<Text>(x, "TimeDay").text == today) == rows.Length, 5), (tab ?? "Send") + " tab");
            }
            // The Send tab has three rows: the envelope itself with no taker, the taker's 1666
            // share that paid 15000, and the return after one share taken for 1666. Its total is
            // 1666.
            Tab(null, 10560025, "1666", mine.Id + ",,0,0,0,0", mine.Id + "," + nick + ",1666,15000,0,0", mine.Id + ",,0,0,1,1666");
            // The Receive tab lists the 2000 the player took from the second player's envelope.
            Tab("Receive", 10560026, "2000", his.Id + "," + Me.Nick + ",2000,0,0,0");
            // The Step tab lists the share that landed on the mine, totalling the 15000 paid.
            Tab("Step", 10560027, "15000", mine.Id + "," + nick + ",1666,15000,0,0");
            Close(rec);
        }
        finally
        {
            // The lifetime is put back and the connection disposed, even when a check fails.
            Game.Server.State.MineLifetime = life;
            other.Dispose();
            // Both players' envelopes are removed, so none stay in the pool for later tests.
            lock (Game.Server.State.Lock) Game.Server.State.Envelopes.RemoveAll(e => e.Uin == Me.Uin || e.Uin == other.Uin);
        }
        Close(win);
    }

    /// <summary>The names of the row's tabs that are on.</summary>
    static string On(Component w, string row) =>
        string.Join(",", w.transform.Find(row).GetComponentsInChildren<Toggle>().Where(t => t.isOn).Select(t => t.name));

    /// <summary>Taps each tab ("tab" or "tab=page") in turn: it alone of its row is on, and of the pages named only its own shows.</summary>
    internal static void TapTabs(Component w, string row, params string[] tabs)
    {
        foreach (string tab in tabs)
        {
            // The part before "=" is the toggle's name. A tab without "=" has no page to check.
            Game.Child<Toggle>(w, row + "/" + tab.Split('=')[0]).isOn = true;
            // Two frames let the toggle group turn the other tabs off.
            Game.Frames(2);
            // On lists every tab that is on, so exactly the tapped tab's name means it alone is
            // on.
            Assert.Equal(tab.Split('=')[0], On(w, row));
            // Each named page is shown only for its own tab. For example, after
            // "ToggSell=window/TorpedoSell", TorpedoSell shows and the pages of the other listed
            // tabs are hidden.
            foreach (string other in tabs.Where(x => x.Contains('=')))
                Assert.True(Game.Active(w, other.Split('=')[1]) == (other == tab), other + " after " + tab);
        }
    }

    /// <summary>
    /// Waits for the hall button, taps it, waits up to 5 for the window to exist and be active, and
    /// runs three frames before returning it.
    /// </summary>
    static T Opened<T>(string button) where T : Component
    {
        HallButtonList hall = Game.Find<HallButtonList>();
        Assert.True(Game.Wait(() => Game.Active(hall, button), 10), button + " shown");
        Game.Tap(hall, button);
        T w = null;
        // The window is set inside the wait's condition, so the found window is what gets
        // returned.
        Assert.True(Game.Wait(() => (w = Game.Find<T>()) != null && Game.Active(w, null), 5), typeof(T).Name + " opened");
        Game.Frames(3);
        return w;
    }

    /// <summary>The tab rows of the torpedo, drift bottle, market (jobs 32-34), check-in and prize-pool war windows: the
    /// starting tab is on at open, a tapped tab turns the others off and shows its page alone.</summary>
    [Fact]
    public void TabRowsKeepOneTabOnAndShowItsPageAlone()
    {
        Game.ToHall();
        Component w = Opened<TorpedoWindow>("btnBarbette");
        // The torpedo window opens with ToggGive on.
        Assert.Equal("ToggGive", On(w, "window/ToggGroup"));
        // The last tab tapped, ToggGive, brings back the starting page.
        TapTabs(w, "window/ToggGroup", "ToggSell=window/TorpedoSell", "ToggGiveRecord=window/TorpedoGiveRecord", "ToggGive=window/TorpedoGive");
        // The password page is not one of the tab pages and stays hidden.
        Assert.False(Game.Active(w, "window/TorpedoGivePwd"));
        Close(w);

        w = Opened<DriftBottleWindow>("btnDriftBottle");
        Assert.Equal("ToggMake", On(w, "window/ToggGroup"));
        // Only the record tab's page is checked before the inner row's tabs are tapped.
        TapTabs(w, "window/ToggGroup", "Toggrecord=window/RecordPanel");
        // The inner tab row inside the record page keeps its own single tab on.
        TapTabs(w, "window/RecordPanel/ToggGroup", "ToggMyOpen=window/RecordPanel/MyOpenView", "ToggMyMake=window/RecordPanel/MyMakeView");
        // Tapping back to ToggMake shows the make page and hides the record page.
        TapTabs(w, "window/ToggGroup", "Toggrecord=window/RecordPanel", "ToggMake=window/MakePanel");
        Close(w);

        w = Opened<MarketWindow>("btnShop");
        Assert.Equal("ToggCoin", On(w, "window/ToggleGroup"));
        // Each of the market's three tabs shows only its own content panel.
        TapTabs(w, "window/ToggleGroup", "ToggDiamond=window/Content/DiamondPanel", "ToggCoin=window/Content/CoinPanel", "ToggLottery=window/Content/LotteryPanel");
        const string prizes = "window/Content/LotteryPanel/";
        // The prize page's inner row starts on ToggHot.
        Assert.Equal("ToggHot", On(w, prizes + "ToggleGroup"));
        TapTabs(w, prizes + "ToggleGroup", "ToggNormal=" + prizes + "NormalPanel", "ToggHot=" + prizes + "HotPanel");
        Close(w);

        // OpenCheckIn returns the check-in window already found.
        w = OpenCheckIn();
        const string days = "window/ToggleList/Viewport/Content";
        // The window is ready once the diamonds tab is shown and the gold tab is on.
        Assert.True(Game.Wait(() => Game.Active(w, days + "/ToggDiamonds") && On(w, days) == "ToggGold", 5), "gold tab on");
        // The day tabs are tapped without pages, so only the single tab on is checked.
        TapTabs(w, days, "ToggDiamonds", "ToggGold");
        Close(w);

        w = Opened<PrizePoolWarWindow>("btnPrizePoolWar");
        // The prize-pool war window opens on the primary tab.
        Assert.Equal("ToggPrimary", On(w, "window/WinBack/ToggGroup"));
        TapTabs(w, "window/WinBack/ToggGroup", "ToggSenior", "ToggPrimary");
        Game.Tap(w, "window/WinBack/Down/btnExchangeAward");
        PrizePoolWarAwardWindow award = null;
        Assert.True(Game.Wait(() => (award = Game.Find<PrizePoolWarAwardWindow>()) != null, 5), "award window");
        // Three frames run before the award window's tabs are read.
        Game.Frames(3);
        // The award window opens on ToggAward.
        Assert.Equal("ToggAward", On(award, "window/ToggleGroup"));
        TapTabs(award, "window/ToggleGroup", "ToggOld", "ToggAward");
        // The award window is closed before the war window it was opened from.
        Close(award);
        Close(w);
    }
}
