// Jobs 65-72, 75: the extras of the fishing room (skills, torpedo, energy gun, points draw, pirate ship,
// dole, catch-diamond settlement, charge), each from the hall into the room through its own buttons and back.
using System.Linq;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameSkillsTests
{
    /// <summary>
    /// Looked up on every access: the account in the test server's State whose Uin equals the
    /// client's logged-in uin. Single throws if none or more than one match, so a test stops at
    /// once when client and server disagree on who is logged in.
    /// </summary>
    static Account Me => Game.Server.State.Accounts.Values.Single(a => a.Uin == DataUser.Instance.uin);
    /// <summary>
    /// The server's seating record for that account, read on each access. It is only filled while
    /// the client is in a room, and the tests read its Table for the scene, the dead fish and the
    /// room id.
    /// </summary>
    static Seated Seat => Game.Server.State.InRoom[Me.Uin];
    /// <summary>
    /// The room's main panel, found again on each access. In the pirate room the same property
    /// yields the PirateShipGameMainPanel, which that test checks.
    /// </summary>
    static BaseGameMainPanel Main => Game.Find<BaseGameMainPanel>();

    /// <summary>The lock used in two room visits (its marker is pooled across rooms), then, none left, the press offers the recharge.</summary>
    [Fact]
    public void TheLockSkillLocksAFishUntilItsTimeIsOverAndWithoutLocksOffersTheRecharge()
    {
        Game.ToHall();
        // The server's skill time for this item is set to 1500 ms, so the lock ends well inside
        // the 10-second waits of UseTheLock.
        Game.Server.State.SkillMs[8000001] = 1500;
        Give(8000001, 1);
        InRoom(UseTheLock);
        // The first visit uses up the only one, so the second visit is given one again. That lets
        // it run the lock once more before the press with none left.
        Give(8000001, 1);
        InRoom(() =>
        {
            UseTheLock();
            // none left: the press offers the recharge and sends nothing
            Press("BtnLock/Button");
            // The refusal shows as a notice whose text must equal language entry 10190020. Up to 5
            // seconds are allowed, and the failure message carries the text actually shown.
            Assert.True(Game.Wait(() => Seats.Notice() == LanguageManager.getValueEx(10190020), 5), "recharge offered: " + Seats.Notice());
            MessageNotify m = Game.Find<MessageNotify>();
            // The box may show either a cancel or a close button; whichever is active is tapped so
            // the box does not stay over the room.
            Game.Tap(m, Game.Active(m, "window/Icon/btnCancel") ? "window/Icon/btnCancel" : "window/Icon/btnClose");
            // The empty press sent nothing, so the server's count is still zero rather than
            // changed.
            Assert.Equal(0u, Game.Server.State.ItemCount(Me, 8000001));
        });
    }

    /// <summary>Presses the lock (one in the bag): a fish is locked and fired at until the skill's time is over.</summary>
    static void UseTheLock()
    {
        // The button must be shown and its count label must read the single one that Give put in
        // the bag.
        Assert.True(Game.Active(Main, "BtnLock"), "lock button shown");
        Assert.Equal("1", Game.Child<Text>(Main, "BtnLock/ItemCount").text);
        Press("BtnLock/Button");
        // Use is judged by the server's count reaching zero, which happens only once the client's
        // request has been handled.
        Assert.True(Game.Wait(() => Game.Server.State.ItemCount(Me, 8000001) == 0, 10), "the lock was used");
        // The server keeps the locked fish id per uin. Zero counts as no lock, so the wait needs a
        // non-zero id.
        Assert.True(Game.Wait(() => Game.Server.State.Locked.TryGetValue(Me.Uin, out uint f) && f != 0, 10), "a fish locked");
        // The client's own room user is kept so its isLocking flag can be polled until the lock
        // ends.
        IRoomUser self = DataModule<DataGame>.Instance.room.getSelf();
        Assert.True(self.isLocking);
        // the lock's own fire may catch the fish and move the lock on: the fish told is one of the scene's
        Assert.Contains(Game.Server.State.Locked[Me.Uin], Game.Server.State.SceneFish[Seat.Table.SceneId].Keys);
        Assert.True(GameController.Instance.inputMgr.autoFire, "the lock fires on its own");
        Assert.True(Game.Wait(() => Game.Child<Text>(Main, "BtnLock/ItemCount").text == "0", 10), "count shown");
        // the skill's time (its cool-down) over: the lock ends and auto fire is as it was
        Assert.True(Game.Wait(() => !self.isLocking, 10), "lock ended");
        // Checked right after the lock ends: auto fire was off before the press, so it must be off
        // again.
        Assert.False(GameController.Instance.inputMgr.autoFire);
        // A few frames let the end of the lock settle before the room is left or the lock is
        // pressed again.
        Game.Frames(3);
    }

    [Fact]
    public void TheFrozenSkillStopsTheSceneForItsTime()
    {
        Game.ToHall();
        Game.Server.State.SkillMs[8000002] = 3000;
        Give(8000002, 1);
        InRoom(() =>
        {
            ISceneInfo scene = DataModule<DataGame>.Instance.scene;
            Press("BtnFrozen/Button");
            Assert.True(Game.Wait(() => scene.isFrozen, 10), "scene frozen");
            // back from the background: the scene sync is answered with the scene as it is, still frozen
            long before = scene.recvTime;
            // A pause and resume of the host application in the same step triggers the scene sync
            // on return.
            Host.ApplicationPause(true);
            Host.ApplicationPause(false);
            Assert.True(Game.Wait(() => scene.recvTime != before, 5), "scene sync answered");
            // The reply must keep both the frozen state and the same scene id as the server's
            // table.
            Assert.True(scene.isFrozen && scene.id == Seat.Table.SceneId, "the same scene, still frozen");
            Assert.Equal(0u, Game.Server.State.ItemCount(Me, 8000002));
            // The freeze lasts the 3000 ms set above, so the scene running again within 10 seconds
            // shows that it ended on time.
            Assert.True(Game.Wait(() => !scene.isFrozen, 10), "scene runs again");
        });
    }

    [Fact]
    public void TheTorpedoButtonBlowsUpTheFishOnScreenForItsWorth()
    {
        Game.ToHall();
        // Two are given so the button's count can be seen to drop from 2 to 1.
        Give(4000007, 2);
        InRoom(() =>
        {
            Assert.True(Game.Wait(() => Game.Child<Text>(Main, "BtnSendTorpedo/QWText").text == "2", 10), "torpedoes shown");
            // The purse is read before the tap so the torpedo's payout can be compared exactly.
            uint coin = Me.Coin;
            int alive = Game.Server.State.SceneFish[Seat.Table.SceneId].Keys.Count(id => !Seat.Table.Dead.Contains(id));
            Game.Tap(Main, "BtnSendTorpedo");
            Assert.True(Game.Wait(() => Game.Server.State.ItemCount(Me, 4000007) == 1, 10), "a torpedo was used");
            // At least one fish must be marked dead on the server's table before the on-screen
            // fish are checked.
            Assert.True(Game.Wait(() => Seat.Table.Dead.Count > 0, 10));
            // These are the fish the server killed that are still alive on screen. They are
            // captured now, before the blast animation, so their deaths can be awaited at the end.
            GameFish[] hit = Object.FindObjectsOfType<GameFish>().Where(f => f.data != null && !f.isDead && Seat.Table.Dead.Contains(f.id)).ToArray();
            Assert.NotEmpty(hit);
            // The torpedo's worth is the sell price of its bag item in the server's table.
            uint worth = Game.Server.State.BagItems[4000007].SellPrice;
            // The worth is shared per dead fish with integer division, so the expected gain is
            // rounded down to a multiple of the dead count. A worth of 1000 over 3 fish pays 333
            // each, 999 in all.
            Assert.Equal(coin + worth / (uint)Seat.Table.Dead.Count * (uint)Seat.Table.Dead.Count, Me.Coin);
            Assert.True(Game.Wait(() => Game.Child<Text>(Main, "BtnSendTorpedo/QWText").text == "1", 10), "count shown");
            // The seat's score label must show the same purse as the server's account.
            Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the purse");
            // the blast's animation ends: the fish the server killed die and the coins fly
            Assert.True(Game.Wait(() => hit.All(f => f.isDead), 10), "the fish die");
            // At least one CoinEffect must appear within 5 seconds of the deaths.
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<CoinEffect>().Length > 0, 5), "the coins fly");
        });
    }

    [Fact]
    public void ACatchThatFillsTheEnergyGivesTheEnergyGunWhichPaysDoubleUntilItsTimeIsOver()
    {
        Game.ToHall();
        // One energy point is enough, so the first catch fills the energy. The energy gun lasts
        // 3000 ms, so it ends within the last 10-second wait.
        Game.Server.State.EnergyNeed = 1;
        Game.Server.State.EnergyMs = 3000;
        try
        {
            InRoom(() =>
            {
                // This is the client's seat for the player's uin, whose gun type is polled through
                // the test.
                ISeatInfo seat = GameController.getUserSeat(Me.Uin);
                Assert.Equal(SeatGunType.Normal, seat.theGun.curSeatGunType);
                GameFish first = Seats.Fish(1, 2);
                uint firstId = first.id;
                // The tap is made at the fish's own position so the shot aims at it.
                Seats.TapAt(first.transform.position);
                Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(firstId), 10), "the first fish was caught");
                Assert.True(Game.Wait(() => seat.theGun.curSeatGunType == SeatGunType.Energy, 10), "energy gun shown");
                // a catch with the energy gun pays double
                uint coin = Me.Coin, lv = Me.Level;
                // The level of the seat's gun is both the shot's cost and the factor of the fish's
                // score.
                uint level = Game.Server.State.GunLevels[Seat.GunId];
                GameFish second = Seats.Fish(1, 1);
                uint secondId = second.id;
                Seats.TapAt(second.transform.position);
                Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(secondId), 10), "the second fish was caught");
                // The score is the multiple of fish kind 1 times the gun level.
                uint score = Game.Server.State.FishKinds[1].Multiple * level;
                // The shot costs the gun level, the catch pays twice the score, and Seats.LevelPay
                // adds the pay for any level reached from lv. With 1000 coins, gun level 10 and
                // multiple 2 the purse is 1000 - 10 + 40, plus any level pay.
                Assert.True(Game.Wait(() => Me.Coin == coin - level + 2 * score + Seats.LevelPay(Me, lv), 5), "paid double: " + Me.Coin);
                Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the purse");
                // The energy gun's 3000 ms run out, so the normal gun must return within the wait.
                Assert.True(Game.Wait(() => seat.theGun.curSeatGunType == SeatGunType.Normal, 10), "back to the normal gun");
            });
        }
        finally
        {
            // A fresh State holds the defaults, so reading them from one puts both values back for
            // later tests, even after a failed assert.
            Game.Server.State.EnergyNeed = new State().EnergyNeed;
            Game.Server.State.EnergyMs = new State().EnergyMs;
        }
    }

    [Fact]
    public void CatchingTheTargetFishOpensThePointsDrawWhoseCardPaysItsReward()
    {
        Game.ToHall();
        State st = Game.Server.State;
        // With target fish 1 and a target number of 1, a single catch of that fish fills the
        // draw's count.
        st.PointsDrawTargetFish = 1;
        st.PointsDrawTargetNum = 1;
        // Counts kept from earlier tests are dropped so the caught count starts from zero.
        st.PointsDrawCaught.Remove(Me.Uin);
        st.PointsDrawPoints.Remove(Me.Uin);
        try
        {
            InRoom(() =>
            {
                Assert.True(Game.Wait(() => Game.Active(Main, "BtnPointsDraw"), 10), "points draw button shown");
                GameFish fish = Seats.Fish(1, 2);
                uint fishId = fish.id;
                // one exp short: the catch reaches a level, whose reward is no catch points
                Me.Exp = State.NeedExp(Me.Level) - 1;
                Seats.TapAt(fish.transform.position);
                Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(fishId), 10), "the target fish was caught");
                // The client's own draw data must show the count of 1 before the button is tapped.
                Assert.True(Game.Wait(() => DataPointsDraw.Instance.CurrentNumber == 1, 10), "count reached");
                Assert.True(Game.Active(Main, "BtnPointsDraw/Button/Flash"), "the button flashes");
                Game.Tap(Main, "BtnPointsDraw/Button");
                Assert.True(Game.Wait(() => Game.Find<PointsDrawWindow>() != null, 10), "points draw window");
                Game.Frames(3);
                PointsDrawWindow w = Game.Find<PointsDrawWindow>();
                // These are the player's points as the server holds them after the catch; the
                // window's gear label must show them.
                ulong points = st.PointsDrawPoints[Me.Uin];
                // Enter opens the cards at the player's own gear; on another gear it first goes back to it
                if (DataPointsDraw.Instance.CurrentSelectGear != DataPointsDraw.Instance.CurrentGear)
                    Game.Tap(w, "window/Bottom/BtnEnter");
                // The label reads "points/need", with the need taken from the first gear entry:
                // 120 points against a need of 500 read "120/500".
                Assert.Equal(points + "/" + st.PointsDrawGears[0].need, Game.Child<Text>(w, "window/Bottom/Level/content").text);
                // On the player's own gear this Enter opens the cards.
                Game.Tap(w, "window/Bottom/BtnEnter");
                Assert.True(Game.Wait(() => Game.Find<PointsDrawFlopWindow>() != null, 10), "the cards");
                // the third card picked: it shows its prize and pays it
                uint coin = Me.Coin;
                PointsDrawFlopWindow flop = Game.Find<PointsDrawFlopWindow>();
                Game.Tap(flop, "window/Cards/Card2");
                // The server sets the caught count back to 0 once the draw is done, which the wait
                // takes as the sign that the card was played.
                Assert.True(Game.Wait(() => st.PointsDrawCaught[Me.Uin] == 0, 15), "drawn");
                // Card2 is the third card, so its prize is the coin of the reward at index 2 of
                // the first gear's rewards.
                uint prize = Game.Server.State.Rewards[st.PointsDrawGears[0].rewards[2]].coin;
                Assert.True(Game.Wait(() => Game.Child<Text>(flop, "window/Cards/Card2/Prize/UnitPrice").text == prize.ToString(), 10), "its prize shown");
                // The pay must match exactly the purse read before the card was tapped.
                Assert.Equal(coin + prize, Me.Coin);
                Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the purse");
                // the picked card's play ends: then Continue closes
                Assert.True(Game.Wait(() => Game.Active(flop, "window/BtnContinue"), 10), "continue offered");
                Game.Tap(flop, "window/BtnContinue");
                Assert.True(Game.Wait(() => Game.Find<PointsDrawFlopWindow>() == null, 5), "cards closed");
            });
        }
        finally
        {
            // The target fish and number go back to a fresh State's defaults even if an assert
            // failed.
            st.PointsDrawTargetFish = new State().PointsDrawTargetFish;
            st.PointsDrawTargetNum = new State().PointsDrawTargetNum;
        }
    }

    [Fact]
    public void ThePirateShipRoomShowsTheCardsItsShipsGiveAndTheChestsOfTheTreasureShip()
    {
        Game.ToHall();
        State st = Game.Server.State;
        // The server holds four card counts for this uin; they must appear in order on Icon1 to
        // Icon4 below.
        st.PirateCards[Me.Uin] = new uint[] { 3, 0, 1, 2 };
        try
        {
            EnterThePirateRoom();
            Assert.IsType<PirateShipGameMainPanel>(Main);
            // The treasure ship swims in: its arrival shows the banner.
            Assert.True(Game.Wait(() => Game.Find<PirateBoatEffectMgr>()?.GetComponentsInChildren<Transform>().Any(t => t.name.StartsWith("PirateTreasureShip")) == true, 5), "the treasure ship's banner");
            // The help window is expected on this visit and is closed before the card button is
            // checked.
            Assert.True(Game.Wait(() => Game.Find<PirateShipHelpWindow>() != null, 10), "help on the first visit");
            Game.Frames(3);
            Game.Tap(Game.Find<PirateShipHelpWindow>(), "btnClose");
            Assert.True(Game.Wait(() => Game.Find<PirateShipHelpWindow>() == null, 5), "help closed");
            Assert.True(Game.Active(Main, "BtnPirateBoat"), "the cards' button");
            // The labels of Icon1 to Icon4 are read in order, to compare with the counts set on
            // the server.
            string[] shown = Enumerable.Range(1, 4).Select(i => Game.Child<Text>(Main, "BtnPirateBoat/Container/Icon" + i + "/QWText").text).ToArray();
            Assert.Equal(new[] { "3", "0", "1", "2" }, shown);

            // The card ship gives a card of one colour, which the cards then show.
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<GameFish>().Count(f => f.data != null) >= 2, 10), "the ships swim");
            // Catching one of the swimming ships is expected to add a card.
            Seats.TapAt(Seats.Fish(2, 1).transform.position);
            // The counts summed 3+0+1+2=6 before, so a total of 7 shows exactly one new card,
            // whatever its colour.
            Assert.True(Game.Wait(() => Enumerable.Range(1, 4).Sum(i => int.Parse(Game.Child<Text>(Main, "BtnPirateBoat/Container/Icon" + i + "/QWText").text)) == 7, 10), "the new card shown");
            // The treasure ship starts the chests, staked with its catch; a right pick doubles it, the take pays it.
            PirateShipWindow chests = CatchTheTreasureShip();
            // This is the stake the server recorded for this uin's chests; the total label starts
            // at it.
            uint stake = st.PirateChests[Me.Uin].stake;
            Assert.Equal(stake.ToString(), Game.Child<Text>(chests, "window/Receive/GoldTotal").text);
            // The server's result for the next pick is set to true before the tap, and the asserts
            // that follow expect multiple 2 and a doubled total.
            st.PirateNextPick = true;
            Game.Tap(chests, "window/SelectChest1/btnChoice");
            Assert.True(Game.Wait(() => Game.Child<Button>(chests, "window/Receive/btnReceive").interactable, 10), "the pick's chest opened");
            Assert.Equal(LanguageManager.getValueEx(11020016), Game.Child<Text>(chests, "window/SelectChest1/ChestName").text);
            Assert.Equal("2", Game.Child<Text>(chests, "window/Receive/Multiple/txtMultiple").text);
            Assert.Equal((2 * stake).ToString(), Game.Child<Text>(chests, "window/Receive/GoldTotal").text);
            uint coin = Me.Coin;
            Game.Tap(chests, "window/Receive/btnReceive");
            Assert.True(Game.Wait(() => Game.Find<PirateTreasureResultWindow>() != null, 10), "the chests' result");
            Assert.Equal((2 * stake).ToString(), Game.Child<Text>(Game.Find<PirateTreasureResultWindow>(), "Result/Number/Gold").text);
            // Taking the chests pays exactly twice the stake, measured from the purse read just
            // before.
            Assert.Equal(coin + 2 * stake, Me.Coin);
            // The score popup must be active and show the same doubled sum.
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<BombScoreEffect>().Any(e => Game.Active(e, null) && Game.Child<Text>(e, "Num/Count").text == (2 * stake).ToString()), 5), "the payout's score popup");

            // Chests left until their countdown ends: the server takes the total, as a take does.
            Seats.LeaveRoom();
            // After leaving, the countdown is set to 3 before the room is entered again, so it
            // ends within the 10-second wait below.
            st.PirateCountDown = 3;
            EnterThePirateRoom();
            CatchTheTreasureShip();
            stake = st.PirateChests[Me.Uin].stake;
            // The purse is read after the catch and before the countdown ends, so the gain is
            // measured from that point.
            coin = Me.Coin;
            Assert.True(Game.Wait(() => Game.Find<PirateTreasureResultWindow>() != null, 10), "the result at the countdown's end");
            Game.Frames(2);
            // Two frames let the result window fill its text before it is read.
            Assert.Equal(stake.ToString(), Game.Child<Text>(Game.Find<PirateTreasureResultWindow>(), "Result/Number/Gold").text);
            // Nothing was picked, so the payout is the stake alone.
            Assert.Equal(coin + stake, Me.Coin);
        }
        finally
        {
            // The countdown goes back to a fresh State's default.
            st.PirateCountDown = new State().PirateCountDown;
            // The body leaves the room on success; this leaves only when an assert stopped the
            // test while still in the room.
            if (Game.Scene == "Game") Seats.LeaveRoom();
        }
    }

    static void EnterThePirateRoom()
    {
        // The fourth room tile opens the copy window, whose pirate entry then enters the room.
        Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem4/back");
        Assert.True(Game.Wait(() => Game.Find<FishingCopyWindow>() != null, 5), "copy window");
        Game.Frames(3);
        Game.Tap(Game.Find<FishingCopyWindow>(), "window/ConsecutiveDays/Viewport/Content/Room_PirateBoat");
        Assert.True(Game.Wait(() => Game.Scene == "Game" && Game.Find<UserSeatPanel>() != null, 20), "GAME scene");
        // The server must have seated the player in its configured pirate room.
        Assert.Equal(Game.Server.State.PirateRoom, Seat.Table.RoomId);
    }

    /// <summary>Taps the treasure ship, once it has swum in, and gives the chests its catch opens.</summary>
    static PirateShipWindow CatchTheTreasureShip()
    {
        // Waits for a fish of the server's treasure type whose x is below 8 before tapping.
        Assert.True(Game.Wait(() => Object.FindObjectsOfType<GameFish>().Any(f => f.data != null && f.data.typeid == Game.Server.State.PirateTreasureFish && f.transform.position.x < 8), 10), "the treasure ship swum in");
        Seats.TapAt(Seats.Fish(2, 2).transform.position);
        Assert.True(Game.Wait(() => Game.Find<PirateShipWindow>() != null, 10), "the chests");
        // A few frames pass before the window is returned, as after the other windows open.
        Game.Frames(3);
        return Game.Find<PirateShipWindow>();
    }

    [Fact]
    public void ABrokePlayerIsOfferedTheDoleAndItsCoinsReachTheSeat()
    {
        Game.ToHall();
        // The real purse is kept and zero is set so the player is broke. The finally block puts
        // the purse back.
        uint keep = Me.Coin;
        Me.Coin = 0;
        try
        {
            InRoom(() =>
            {
                // A tap with zero coins is expected to bring up the dole window.
                Seats.TapAt(Vector3.zero);
                Assert.True(Game.Wait(() => Game.Find<DoleWindow>() != null, 10), "dole window");
                Game.Frames(3);
                DoleWindow w = Game.Find<DoleWindow>();
                // The window must show the server's dole amount.
                Assert.Equal(Game.Server.State.DoleMoney.ToString(), Game.Child<Text>(w, "window/lbCoin").text);
                Game.Tap(w, "window/btnOK");
                // Starting from zero, the purse must equal the dole amount exactly.
                Assert.True(Game.Wait(() => Me.Coin == Game.Server.State.DoleMoney, 10), "dole given");
                Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the dole");
                Assert.True(Game.Wait(() => Game.Find<DoleWindow>() == null, 5));
            });
        }
        finally
        {
            Me.Coin = keep;
        }
    }

    [Fact]
    public void DiamondsCaughtInTheRoomAreSettledOnTheWayBackToTheHall()
    {
        Game.ToHall();
        // Entry 1 of DiamondFish is set to 5, and the catch below is expected to credit exactly 5
        // diamonds. The finally block removes the entry.
        Game.Server.State.DiamondFish[1] = 5;
        // Diamonds are read before the catch so the credit can be checked as a difference.
        uint diamonds = Me.Diamond;
        try
        {
            InRoom(() =>
            {
                GameFish fish = Seats.Fish(1, 2);
                uint fishId = fish.id;
                Seats.TapAt(fish.transform.position);
                Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(fishId), 10), "the fish was caught");
                // (the server credits the diamonds just after it marks the fish dead)
                Assert.True(Game.Wait(() => Me.Diamond == diamonds + 5, 5), "diamonds credited: " + Me.Diamond);
                // The client's gainMoney must count the 5 diamonds gained in the room.
                Assert.True(Game.Wait(() => DataModule<DataGame>.Instance.gainMoney == 5, 10), "diamonds counted");
            });
            // InRoom has already left the room here, so the settlement window is the one shown on
            // the way back to the hall.
            Assert.True(Game.Wait(() => Game.Find<CatchDiamondSettlementWindow>() != null, 10), "settlement shown");
            CatchDiamondSettlementWindow w = Game.Find<CatchDiamondSettlementWindow>();
            // The settlement shows the same 5 diamonds.
            Assert.Equal("5", Game.Child<Text>(w, "window/CatchDiamonds/lbCount").text);
            Game.Tap(w, "window/btnKnown");
            Assert.True(Game.Wait(() => Game.Find<CatchDiamondSettlementWindow>() == null, 5));
        }
        finally
        {
            Game.Server.State.DiamondFish.Remove(1);
        }
    }

    [Fact]
    public void TheRechargeButtonOpensTheMarketAndNothingIsPaid()
    {
        Game.ToHall();
        InRoom(() =>
        {
            uint coin = Me.Coin;
            // The real-name status is set to Adult and the old one is kept; the old one is set
            // again at the end of the body.
            uint idStatus = ShopTests.SetRealName((uint)RealNameStatus.Adult);
            Game.Tap(Main, "BtnRecharge");
            Assert.True(Game.Wait(() => Game.Find<MarketWindow>() != null, 10), "market window");
            MarketWindow w = Game.Find<MarketWindow>();
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<MarketCoinItem>().Any(i => i.gameObject.activeInHierarchy), 10), "coin packs listed");
            Game.Frames(5);
            // The first visible coin pack's buy button is tapped.
            Game.Tap(Object.FindObjectsOfType<MarketCoinItem>().First(i => i.gameObject.activeInHierarchy), "ShopItem/BtnBuy");
            // The buy must end with the notice of language entry 2069 within 10 seconds.
            Assert.True(Game.Wait(() => Seats.Notice() == LanguageManager.getValueEx(2069), 10), "not paid");
            // The notice is confirmed, then the market is closed with its own button.
            Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnConfirm");
            Game.Tap(w, "btnClose");
            Assert.True(Game.Wait(() => Game.Find<MarketWindow>() == null, 5), "market closed");
            Assert.Equal("Game", Game.Scene);
            Assert.Equal(coin, Me.Coin);
            // No recharge total was recorded on the server.
            Assert.Equal(0u, Me.TotalRecharge);
            ShopTests.SetRealName(idStatus);
        });
    }

    // ---- helpers ----

    /// <summary>Puts items in the account's bag and sends the bag, as the server does when it changes.</summary>
    static void Give(uint item, uint count)
    {
        // The current count is read so the change can be given as a difference.
        uint now = Game.Server.State.ItemCount(Me, item);
        // Adds count minus the current count, cast to long so a smaller target gives a negative
        // change instead of wrapping: with 3 held and 1 wanted it adds -2.
        Game.Server.State.AddItem(Me, item, (long)count - now);
        // The bag is pushed to the client as the server would after a change.
        Game.Server.PushBag(Me);
        // The wait uses the client's bag model; the ?. makes a missing entry count as not yet
        // there.
        Assert.True(Game.Wait(() => DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(item)?.itemNum == count, 10), "bag has " + item);
        // Five frames let the room's buttons pick up the new counts.
        Game.Frames(5);
    }

    /// <summary>A finger down and up on a skill button (its press-or-click trigger).</summary>
    static void Press(string path)
    {
        Assert.True(Game.Active(Main, path), path + " shown");
        // This is the trigger component on the button at that path.
        LongPressOrClickEventTrigger t = Game.Child<LongPressOrClickEventTrigger>(Main, path);
        // Down and up are sent in the same frame with fresh event data, then two frames let the
        // handler's request go out.
        t.OnPointerDown(new PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        t.OnPointerUp(new PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        Game.Frames(2);
    }

    /// <summary>Enters a room by quick start, runs the body in the room, and leaves for the hall.</summary>
    internal static void InRoom(System.Action body)
    {
        // Going to the hall first makes the quick start button available wherever the caller was.
        Game.ToHall();
        try
        {
            Game.Tap(Game.Find<HallButtonList>(), "btnStart");
            Seats.EnterRoomWait();
            // An exception from the body still runs the finally block before it propagates.
            body();
        }
        finally
        {
            // The room is left only if the client is still in the Game scene, so a body that
            // already left is not left twice, and the next test starts from the hall.
            if (Game.Scene == "Game") Seats.LeaveRoom();
        }
    }
}
