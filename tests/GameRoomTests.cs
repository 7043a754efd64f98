// Jobs 50-52, 58-64, 73-74: the fishing room, from the hall's buttons through the GAME scene and back.
using System.Linq;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class GameRoomTests
{
    /// <summary>
    /// The server-side account for the client's own uin. It is read again on every access, so it
    /// always shows the server's current coin, level, exp and items rather than a snapshot.
    /// </summary>
    static Account Me => Game.Server.State.Accounts[DataUser.Instance.uin];
    /// <summary>
    /// The player's seating record on the server: table, seat, gun and shot count. It is only
    /// readable while the player is in a room, because it indexes InRoom by the player's uin.
    /// </summary>
    static Seated Seat => Game.Server.State.InRoom[Me.Uin];

    [Fact]
    public void QuickStartEntersARoomAndSeatsThePlayer()
    {
        // The enter lambda runs in the hall. The body runs only after Seats.EnterRoomWait has seen
        // the GAME scene, so every check inside it is made from within the room.
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // The client's own record of the room has to agree with the table the server seated
            // the player at.
            Assert.Equal(Seat.Table.RoomId, DataModule<DataGame>.Instance.room.roomId);
            Assert.Equal(Me.Nick, Seats.SeatText(Seat.Seat, "User/UserName").text);
            Assert.Equal(Me.Coin.ToString(), Seats.SeatText(Seat.Seat, "User/ScoreCount").text);
            // The seat shows a gun level, not a gun id. The level is looked up in the server's gun
            // table by the seat's gun id and then compared as text.
            uint level = Game.Server.State.GunLevels[Seat.GunId];
            Assert.Equal(level.ToString(), Seats.SeatText(Seat.Seat, "GunLevel").text);
            // the room's button list opens the help
            Game.Tap(Game.Find<BaseGameMainPanel>(), "BtnListPanel/Container/Help");
            // Game.Wait polls the condition for up to the given number of seconds and returns
            // whether it became true. The text after it is the assertion message.
            Assert.True(Game.Wait(() => Game.Find<HelpWindow>() != null, 10), "help opened");
            Game.Tap(Game.Find<HelpWindow>(), "btnClose");
            Assert.True(Game.Wait(() => Game.Find<HelpWindow>() == null, 5), "help closed");
            // the fish swimming are the server's, fish for fish and kind for kind (both read the same tables)
            var swimming = Object.FindObjectsOfType<GameFish>().Where(f => f.data != null).ToDictionary(f => f.id, f => f.data.typeid);
            // Both ids and kinds have to match exactly. One fish extra or missing on either side,
            // or one kind swapped, makes the two maps unequal.
            Assert.Equal(Game.Server.State.SceneFish[Seat.Table.SceneId], swimming);
        });
    }

    [Fact]
    public void CatchNewsAndASystemBroadcastAimedAtTheRoomScrollInTheRoom()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // The Ticks suffix makes both texts unique to this run, so a line left over from an
            // earlier test can't satisfy the waits below.
            string news = "Guest caught a turtle " + System.DateTime.Now.Ticks, system = "Room broadcast " + System.DateTime.Now.Ticks;
            // Type 3: catch news; position fish (2), normal style (1), for everyone (1). Each waits for the 12 s scroll before it,
            // the news also for a health reminder that every fourth line of the shared count may be.
            Game.Server.PushSystemBroadcast(3, news);
            Game.Server.PushBroadcast(2, 1, 1, system);
            // This has the longer wait because the catch news is queued behind the scroll before
            // it and possibly a health reminder. It is matched with Contains, while the system
            // broadcast below is matched exactly.
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<BroadcastItem>().Any(b => Game.Active(b, null) && Game.Child<Text>(b, "Text").text.Contains(news)), 40), "catch news shown");
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<BroadcastItemNormal>().Any(b => Game.Active(b, null) && Game.Child<Text>(b, "Text").text == system), 20), "system broadcast shown");
        });
    }

    [Fact]
    public void ARoomOfTheListIsJoinedByItsItem()
    {
        // This is declared outside both lambdas because the enter step sets it and the body reads
        // it after the room is entered.
        int item = 0;
        InRoom(() =>
        {
            // the first of the list's rooms whose coin range holds the purse
            item = Game.Server.State.Rooms.Take(3).ToList().FindIndex(r => Me.Coin >= r.MinCoin && (r.MaxCoin == 0 || Me.Coin <= r.MaxCoin));
            // The list items are numbered from 1, so index 1 taps "RoomItem2/back".
            Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem" + (item + 1) + "/back");
        }, () =>
        {
            // The server seated the player in the room behind the tapped item, not in whichever
            // room quick start would pick.
            Assert.Equal(Game.Server.State.Rooms[item].Id, Seat.Table.RoomId);
            Assert.Equal(Seat.Table.RoomId, DataModule<DataGame>.Instance.room.roomId);
        });
    }

    [Fact]
    public void ARoomAboveThePurseIsRefusedWithTheCoinLimit()
    {
        // This test never gets into a room, so it goes to the hall directly instead of through
        // InRoom.
        Game.ToHall();
        // Index 2 is the third room, the one behind "RoomItem3".
        Room senior = Game.Server.State.Rooms[2];
        // The original limit is kept so the finally block can restore it, because the server state
        // is shared by all later tests.
        uint minCoin = senior.MinCoin;
        // the senior room asks more than the purse holds (raised for this test when earlier tests filled the purse)
        if (Me.Coin >= senior.MinCoin) senior.MinCoin = Me.Coin + 1;
        try
        {
            Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem3/back");
            // The expected notice is built from the same language entry and money format, using
            // the possibly raised MinCoin, so it follows whatever limit applies.
            string want = string.Format(LanguageManager.getValueEx(10270018), GlobalTool.formateMoney(senior.MinCoin, GlobalTool.FormateMoneyType.TypeFloatW));
            Assert.True(Game.Wait(() => Seats.Notice() == want, 10), "coin limit shown: " + Seats.Notice());
            // Dismissing the notice has to leave the client in the hall, with the server never
            // having seated the player.
            Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnCancel");
            Assert.Equal("HALL", Game.Scene);
            Assert.False(Game.Server.State.InRoom.ContainsKey(Me.Uin));
        }
        finally
        {
            // This runs even when an assertion above throws, so the raised limit can't leak into
            // other tests.
            senior.MinCoin = minCoin;
        }
    }

    [Fact]
    public void TheFishingCopyWindowJoinsItsGodOfWealthRoom()
    {
        InRoom(() =>
        {
            // The fourth room item opens the copy window instead of joining directly. The room is
            // chosen from inside that window.
            Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem4/back");
            Assert.True(Game.Wait(() => Game.Find<FishingCopyWindow>() != null, 5), "copy window");
            FishingCopyWindow w = Game.Find<FishingCopyWindow>();
            // The God of Wealth entry sits inside the window's scroll view content.
            Game.Tap(w, "window/ConsecutiveDays/Viewport/Content/Room_GodOfWealth");
        }, () =>
        {
            Assert.Equal(Game.Server.State.GodOfWealthRoom, Seat.Table.RoomId);
            Assert.Equal(Game.Server.State.GodOfWealthRoom, DataModule<DataGame>.Instance.room.roomId);
        });
        // This runs after InRoom has left for the hall, so the copy window must not have survived
        // the round trip.
        Assert.Null(Game.Find<FishingCopyWindow>());
    }

    [Fact]
    public void TheSeatsGunEquipButtonOpensTheSkinWindowWithTheServersList()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // a skin of seven days, two days and a half left of it
            const uint skin = 5000001;
            // The count is set to exactly one. One minus the current count is added, so 3 held
            // gives -2 and 0 held gives +1. The cast to long keeps the subtraction from wrapping
            // as uint.
            Game.Server.State.AddItem(Me, skin, 1 - (long)Game.Server.State.ItemCount(Me, skin));
            // The server's state lock is held because its threads also touch the items. The expiry
            // is 2 days, 12 hours and 30 minutes from now.
            lock (Game.Server.State.Lock) Me.Items.Find(i => i.Id == skin).Until = System.DateTime.Now.AddDays(2).AddHours(12).AddMinutes(30);
            // The client only learns of the changed item once the bag is pushed.
            Game.Server.PushBag(Me);
            // The lookup is null until the item arrives, and ?. turns that into a false comparison
            // instead of an exception.
            Assert.True(Game.Wait(() => DataBackpack.Instance.GetBackpackItemInfoModelByItemId(skin)?.itemNum == 1, 10), "skin in the bag");
            UserSeatPanel panel = Game.Find<UserSeatPanel>();
            // The button path is built from the player's seat name, so the tap works whichever
            // seat the server assigned.
            Game.Tap(panel, "IconInfo/" + Seats.SeatName(Seat.Seat) + "/showUser/GunInfo/GunButton/BtnGunEquip");
            Assert.True(Game.Wait(() => Game.Find<GunEquipWindow>() != null, 5), "skin window");
            // the window waits for the worn-skins answer
            Assert.True(Game.Wait(() => Game.Find<WaitWindow>() == null, 10), "the server's list arrived");
            GunEquipWindow w = Game.Find<GunEquipWindow>();
            GunEquipItem row = Game.Find<GunEquipItem>();
            string days = "7" + LanguageManager.getValueEx(2084);
            // The expected text is the digit 7 followed by the localized day unit.
            Assert.True(Game.Wait(() => Game.Child<Text>(row, "UserDay/Day").text == days, 10), "days of use: " + Game.Child<Text>(row, "UserDay/Day").text);
            Assert.True(Game.Active(row, "Time"), "time left shown");
            // The remaining time is in seconds. 60.5 hours is 217800 s, and the range
            // 216000–219600 (60 to 61 hours) allows for time spent since the expiry was set.
            Assert.InRange(DataGunEquip.Instance.GetDataItem(skin).remainTime(), 60u * 60 * 60, 60u * 60 * 61);
            // Only days and hours are shown, so the format gets 2 and 12, and the 30 minutes drop
            // out.
            Assert.Equal(string.Format(LanguageManager.getValueEx(10250005), string.Format(LanguageManager.getValueEx(10250010), 2, 12)), Game.Child<Text>(row, "Time").text);
            // The close button sits at one of two paths depending on the layout, so whichever is
            // active is tapped.
            Game.Tap(w, Game.Active(w, "btnClose") ? "btnClose" : "window/btnClose");
            Assert.True(Game.Wait(() => Game.Find<GunEquipWindow>() == null, 5), "skin window closed");

            // three seconds left, and the device in the background past them: back, the row hides its time, no exception
            var errors = new System.Collections.Generic.List<string>();
            // Only exceptions are collected. Warnings and ordinary logs are ignored.
            Application.LogCallback log = (text, trace, type) => { if (type == LogType.Exception) errors.Add(text); };
            // The expiry becomes three seconds from now, so it passes during the pause below.
            lock (Game.Server.State.Lock) Me.Items.Find(i => i.Id == skin).Until = System.DateTime.Now.AddSeconds(3);
            Game.Tap(panel, "IconInfo/" + Seats.SeatName(Seat.Seat) + "/showUser/GunInfo/GunButton/BtnGunEquip");
            Assert.True(Game.Wait(() => Game.Find<GunEquipWindow>() != null && Game.Find<WaitWindow>() == null, 10), "skin window again");
            // It is fetched again because the earlier row belonged to the window that was closed.
            row = Game.Find<GunEquipItem>();
            Assert.True(Game.Active(row, "Time"), "seconds left shown");
            // The handler is attached only around the pause and removed in finally, so it can't
            // collect from later tests.
            Application.logMessageReceived += log;
            try
            {
                Host.ApplicationPause(true);
                // The test thread sleeps 4.5 s between pause and resume, past the 3 s left. The
                // row must then act on time that passed while it got no updates.
                System.Threading.Thread.Sleep(4500);
                Host.ApplicationPause(false);
                // Once the expired skin's time is hidden, no exception may have been logged on the
                // way.
                Assert.True(Game.Wait(() => !Game.Active(row, "Time"), 5), "the expired skin's time hidden");
                Assert.Empty(errors);
            }
            finally { Application.logMessageReceived -= log; }
            w = Game.Find<GunEquipWindow>();
            Game.Tap(w, Game.Active(w, "btnClose") ? "btnClose" : "window/btnClose");
            Assert.True(Game.Wait(() => Game.Find<GunEquipWindow>() == null, 5), "skin window closed");
        });
    }

    [Fact]
    public void ATapShootsAndTheBulletCatchesTheFishItHits()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // These values are taken before the shot so the coin change can be computed from them.
            uint coin = Me.Coin, lv = Me.Level;
            GameFish fish = Seats.Fish(1, 2);
            // The id is kept because the GameFish object may be destroyed once caught.
            uint fishId = fish.id;
            Seats.TapAt(fish.transform.position);
            Assert.True(Game.Wait(() => Seat.Shots == 1, 10), "the shot reached the server");
            uint level = Game.Server.State.GunLevels[Seat.GunId];
            Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(fishId), 10), "the fish was caught");
            // A catch pays the kind's multiple times the gun level. For example, multiple 2 at
            // level 10 pays 20.
            uint score = Game.Server.State.FishKinds[1].Multiple * level;
            // The shot costs the gun level, the catch pays the score, and LevelPay adds any level
            // reward. For example, 1000 − 10 + 20 + 0 = 1010.
            Assert.Equal(coin - level + score + Seats.LevelPay(Me, lv), Me.Coin);
            Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the new purse");
            // The fish counts as gone when no GameFish is left, or when none with data carries the
            // caught id.
            Assert.True(Game.Wait(() => Game.Find<GameFish>() == null || Object.FindObjectsOfType<GameFish>().All(f => f.data == null || f.id != fishId), 10), "the caught fish is gone");

            // a shot at the empty edge below the gun turns there, still the player's, and flies on to the fish above
            GameFish above = Seats.Fish(1, 1);
            uint aboveId = above.id;
            // The tap keeps the target fish's x and sits 0.1 world units above the screen's bottom
            // edge, which is ScreenToWorldPoint of the screen origin.
            Seats.TapAt(new Vector3(above.transform.position.x, GameController.Instance.theUICamera.ScreenToWorldPoint(Vector3.zero).y + 0.1f, 0));
            // Single throws unless exactly one of the player's own bullets exists, so the first
            // shot's bullet must already be spent.
            Rigidbody2D bullet = Object.FindObjectsOfType<Bullet>().Single(b => b.isSelf).GetComponent<Rigidbody2D>();
            // Right after the tap the bullet is heading down toward the edge.
            Assert.True(bullet.velocity.y < 0);
            // After the turn it heads up, and it is still the one bullet counted as the player's
            // own.
            Assert.True(Game.Wait(() => bullet.velocity.y > 0 && GameController.getSceneMgr().BulletMgr.getSelfCount() == 1, 5), "turned at the edge");
            Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(aboveId), 10), "the turned bullet caught the fish above");
        });
        // the hall shows the purse the room left
        Assert.True(Game.Wait(() => DataUser.Instance.coin == Me.Coin, 10), "hall purse " + DataUser.Instance.coin + ", server's " + Me.Coin);
        // The hall's top panel shows the purse through the short money format, so the expected
        // text is built the same way.
        Assert.Equal(GlobalTool.formateMoney(Me.Coin, GlobalTool.FormateMoneyType.TypeChinessForShort), Game.Child<Text>(Game.Find<HallTopPanel>(), "TopList/GoldCoin/Coin").text);
    }

    [Fact]
    public void ACatchThatReachesTheNextLevelRaisesItAndPaysItsReward()
    {
        // This is set inside the body and read after leaving, to check the hall's level display.
        uint level = 0;
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // one exp short of the next level
            lock (Game.Server.State.Lock) Me.Exp = State.NeedExp(level = Me.Level) - 1;
            // The coin reward paid on reaching level + 1, looked up through the level-to-reward
            // table.
            uint gold = Game.Server.State.Rewards[Game.Server.State.LevelRewards[level + 1]].coin;
            uint coin = Me.Coin, gun = Game.Server.State.GunLevels[Seat.GunId], score = Game.Server.State.FishKinds[1].Multiple * gun;
            Seats.TapAt(Seats.Fish(1, 2).transform.position);
            LevelUpEffect effect = null;
            Assert.True(Game.Wait(() => (effect = Game.Find<LevelUpEffect>()) != null, 10), "the level-up effect plays");
            Assert.Equal((level + 1).ToString(), Game.Child<Text>(effect, "LevelUp/Level").text);
            Assert.Equal(gold.ToString(), Game.Child<Text>(effect, "LevelUp/Num").text);
            // For example, NeedExp 100, exp 99 and score 20 reach 119. Rising takes the 100
            // needed, which leaves 19, that is score − 1.
            Assert.Equal(score - 1, Me.Exp);
            // The shot cost, the catch and the level reward, all in one purse change.
            Assert.Equal(coin - gun + score + gold, Me.Coin);
            Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the reward");

            // a catch short of the next level only adds exp
            coin = Me.Coin;
            uint fishId = Seats.Fish(1, 1).id;
            Seats.TapAt(Seats.Fish(1, 1).transform.position);
            Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(fishId), 10), "the second fish was caught");
            Assert.Equal(level + 1, Me.Level);
            // The score − 1 left over plus this catch's score.
            Assert.Equal(2 * score - 1, Me.Exp);
            // No reward this time, only the shot cost and the catch.
            Assert.Equal(coin - gun + score, Me.Coin);
        });
        // The hall reads the raised level after the room is left.
        Assert.True(Game.Wait(() => Game.Child<Text>(Game.Find<HallTopPanel>(), "UserInfo/UserLevel/UserLevel").text == (level + 1).ToString(), 10), "the hall shows the new level");
    }

    [Fact]
    public void AToughFishTakesSeveralHitsBeforeItIsCaught()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            GameFish fish = Seats.Fish(1, 3);
            uint fishId = fish.id;
            // Toughness is the number of hits the kind takes. For example, at 3 the loop fires
            // shots 1 and 2, and the third, after the loop, catches the fish.
            int toughness = Game.Server.State.FishKinds[2].Toughness;
            for (int shot = 1; shot < toughness; shot++)
            {
                Seats.TapAt(fish.transform.position);
                // TryGetValue is false until the first hit is recorded. The lambda reads shot
                // during the same iteration, so it sees the current count.
                Assert.True(Game.Wait(() => Seat.Table.Hits.TryGetValue(fishId, out int h) && h == shot, 10), "hit " + shot);
            }
            Assert.DoesNotContain(fishId, Seat.Table.Dead);
            // The client must not treat the fish as dead either before the last hit.
            Assert.False(fish.isDead);
            Seats.TapAt(fish.transform.position);
            Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(fishId), 10), "caught at the last hit");
        });
    }

    [Fact]
    public void AutoFireShootsUntilItIsSwitchedOff()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            string buttons = "IconInfo/" + Seats.SeatName(Seat.Seat) + "/showUser/GunInfo/GunButton/AutoFire/";
            UserSeatPanel panel = Game.Find<UserSeatPanel>();
            Game.Tap(panel, buttons + "BtnOpen");
            // At least three shots shows that firing repeats without further taps.
            Assert.True(Game.Wait(() => Seat.Shots >= 3, 10), "auto fire shoots");
            Assert.True(Game.Active(panel, buttons + "BtnClose"));
            Game.Tap(panel, buttons + "BtnClose");
            // Five frames let shots already sent reach the server before the count is taken.
            // Thirty more frames must then add none.
            Game.Frames(5);
            uint shots = Seat.Shots;
            Game.Frames(30);
            Assert.Equal(shots, Seat.Shots);
            // Switching off brings back the open button.
            Assert.True(Game.Active(panel, buttons + "BtnOpen"));
        });
    }

    [Fact]
    public void GunAddAndSubChangeTheGunThroughTheServer()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // The room's guns in order. The test expects the seat to start on the first.
            uint[] guns = Game.Server.State.RoomGuns[Seat.Table.RoomId];
            string info = "IconInfo/" + Seats.SeatName(Seat.Seat) + "/showUser/GunInfo/";
            UserSeatPanel panel = Game.Find<UserSeatPanel>();
            Game.Tap(panel, info + "gunAdd");
            // One tap up moves to the second gun, as the server confirms.
            Assert.True(Game.Wait(() => Seat.GunId == guns[1], 10), "next gun");
            string level = Game.Server.State.GunLevels[guns[1]].ToString();
            Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "GunLevel").text == level, 10), "gun level shown");
            Game.Tap(panel, info + "gunSub");
            // Two taps down from the second gun go first to the first gun, then past it.
            Game.Tap(panel, info + "gunSub");
            // below the first gun it wraps to the last
            Assert.True(Game.Wait(() => Seat.GunId == guns[guns.Length - 1], 10), "wrapped to the top gun");
        });
    }

    [Fact]
    public void AnEmptySeatIsTakenByItsJoinButton()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // the player sits at the first free seat; seat 4 (leftBottom) is the last the client looks a player up in
            uint from = Seat.Seat, to = 4;
            Game.Tap(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(to) + "/showJoin/BtnJoin");
            Assert.True(Game.Wait(() => Seat.Seat == to, 10), "server moved the player");
            Assert.True(Game.Wait(() => Seats.SeatText(to, "User/UserName").text == Me.Nick, 10), "the new seat shows the player");
            // The old seat showing its join view means the client sees it as free.
            Assert.True(Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(from) + "/showJoin"), "the old seat is free");
            uint fishId = Seats.Fish(1, 1).id;
            Seats.TapAt(Seats.Fish(1, 1).transform.position);
            // The shot from the new seat is counted and catches a fish, so shooting follows the
            // move.
            Assert.True(Game.Wait(() => Seat.Shots == 1 && Seat.Table.Dead.Contains(fishId), 10), "the player shoots from seat 4");
            Game.Tap(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(from) + "/showJoin/BtnJoin");
            Assert.True(Game.Wait(() => Seat.Seat == from, 10), "and moves again");
        });
    }

    [Fact]
    public void TheExitButtonAsksAndLeavesTheRoomForTheHall()
    {
        // Leaving is what this test checks, so it doesn't use InRoom. The finally only cleans up
        // if the room is still open.
        Game.ToHall();
        try
        {
            Game.Tap(Game.Find<HallButtonList>(), "btnStart");
            Seats.EnterRoomWait();
            BaseGameMainPanel main = Game.Find<BaseGameMainPanel>();
            // The exit asks through one of two dialogs, depending on this switch.
            if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE))
            {
                // With ticket exchange on, the exit asks in its own window: closing it stays, its exit leaves.
                Game.Tap(main, "BtnExit");
                Assert.True(Game.Wait(() => Game.Find<ExitRoomConfirmWindow>() != null, 5), "exit window");
                Game.Tap(Game.Find<ExitRoomConfirmWindow>(), "btnClose");
                Assert.True(Game.Wait(() => Game.Find<ExitRoomConfirmWindow>() == null, 5), "exit window closed");
                Game.Frames(5);
                Assert.Equal("Game", Game.Scene);
                Assert.True(Game.Server.State.InRoom.ContainsKey(Me.Uin));
                Game.Tap(main, "BtnExit");
                Assert.True(Game.Wait(() => Game.Find<ExitRoomConfirmWindow>() != null, 5), "exit window again");
                Game.Tap(Game.Find<ExitRoomConfirmWindow>(), "window/btnGroup/btnExit");
            }
            else
            {
                Game.Tap(main, "BtnExit");
                // The notice must be the localized "go to hall" question.
                Assert.True(Game.Wait(() => Seats.Notice() == LanguageManager.getValueEx(LanguageKeyDefine.GoHall), 5), "asked: " + Seats.Notice());
                Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnCancel");
                // A few frames let any scene change start before checking that none did.
                Game.Frames(5);
                Assert.Equal("Game", Game.Scene);
                Assert.True(Game.Server.State.InRoom.ContainsKey(Me.Uin));
                Game.Tap(main, "BtnExit");
                Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnOK");
            }
            // Up to 20 seconds are allowed for the scene change and the hall panel to load.
            Assert.True(Game.Wait(() => Game.Scene == "HALL" && Game.Find<HallTopPanel>() != null, 20), "back in the HALL");
            Assert.False(Game.Server.State.InRoom.ContainsKey(Me.Uin));
            Game.Frames(5);
        }
        finally
        {
            // The scene is "Game" only when the test failed before leaving.
            if (Game.Scene == "Game") Seats.LeaveRoom();
        }
    }

    [Fact]
    public void HeartbeatsKeepTheRoomAndAKickShowsTheReasonThenLogsInAgain()
    {
        Game.ToHall();
        try
        {
            Game.Tap(Game.Find<HallButtonList>(), "btnStart");
            Seats.EnterRoomWait();
            // past the 4.1 s the heartbeat warns after without replies
            System.DateTime until = System.DateTime.Now.AddSeconds(5);
            Game.Wait(() => System.DateTime.Now >= until, 10);
            // No notice after five seconds means the heartbeat got replies the whole time.
            Assert.Null(Seats.Notice());
            Assert.Equal("Game", Game.Scene);

            Game.Server.Kick(Me.Uin, (int)DisConnectType.SERVER_KIKED);
            // The expected text is the client's error message for the same kick code.
            string reason = ErrorCodeManager.Instance.getErrMsg((int)DisConnectType.SERVER_KIKED, ErrorGroup.DisConnectType);
            // After a kick, the client drops to IDLE and shows the reason.
            Assert.True(Game.Wait(() => Game.Scene == "IDLE" && Seats.Notice() == reason, 10), "kick reason shown: " + Seats.Notice());
            Assert.False(Game.Server.State.InRoom.ContainsKey(Me.Uin));
            // The new login should find the client as the session's first login left it (a new player stays new).
            lock (Game.Server.State.Lock) Me.IsNew = DataUser.Instance.isNewUser;
            Game.Tap(Game.Find<MessageNotify>(), "window/Icon/btnConfirm");
            Assert.True(Game.Wait(() => Game.Scene == "HALL" && Game.Find<HallTopPanel>() != null, 30), "logged in again to the HALL");
            Game.Frames(5);
            MessageNotify m = Game.Find<MessageNotify>();
            // A notice can appear after login. Dismissing it leaves the hall clear for the next
            // test.
            if (m != null && Game.Active(m, "window/Icon/btnOK")) Game.Tap(m, "window/Icon/btnOK");
        }
        finally
        {
            if (Game.Scene == "Game") Seats.LeaveRoom();
        }
    }

    [Fact]
    public void AnotherPlayerJoiningShootingAndLeavingIsShownAtTheirSeat()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            // A GUID in "N" format gives each run a new device id. Dispose at the end of the block
            // releases the other player.
            using (OtherPlayer other = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N")))
            {
                other.Enter(Seat.Table.RoomId);
                Account them = Game.Server.State.Accounts[other.Uin];
                // The server picks their seat, so it is read rather than assumed.
                uint seat = Game.Server.State.InRoom[other.Uin].Seat;
                Assert.True(Game.Wait(() => Seats.SeatText(seat, "User/UserName").text == them.Nick, 10), "the other player is seated");
                Assert.Equal(them.Coin.ToString(), Seats.SeatText(seat, "User/ScoreCount").text);

                uint level = Game.Server.State.GunLevels[Game.Server.State.InRoom[other.Uin].GunId];
                uint coin = them.Coin;
                other.Shoot(1, 0, 10000);
                // The seat text must drop by exactly their gun level, the cost of one shot.
                Assert.True(Game.Wait(() => Seats.SeatText(seat, "User/ScoreCount").text == (coin - level).ToString(), 10), "their shot costs them at their seat");
                Assert.Equal(coin - level, them.Coin);

                // Leaving must free the seat on this client's screen.
                other.Leave();
                Assert.True(Game.Wait(() => Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "their seat is free again");

                // back, then their connection dies: the seat is freed as by a leave
                other.Enter(Seat.Table.RoomId);
                // Their seat is read again, because re-entering may place them elsewhere.
                seat = Game.Server.State.InRoom[other.Uin].Seat;
                Assert.True(Game.Wait(() => !Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "seated again");
                // Hangup drops the connection without a leave message.
                other.Hangup();
                Assert.True(Game.Wait(() => Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "a dead connection's seat is free");
                // The server also unseated them once the connection died.
                Assert.False(Game.Server.State.InRoom.ContainsKey(other.Uin));
            }
            // one who quits and hangs up at once leaves the seat free all the same
            using (OtherPlayer quitter = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N")))
            {
                quitter.Enter(Seat.Table.RoomId);
                uint seat = Game.Server.State.InRoom[quitter.Uin].Seat;
                Assert.True(Game.Wait(() => !Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "seated");
                quitter.Leave();
                // The leave and the hang-up come back to back, so the hang-up may arrive before
                // the leave is handled.
                quitter.Hangup();
                Assert.True(Game.Wait(() => Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "the quitter's seat is free");
            }
        });
    }

    [Fact]
    public void AQuitReachesTheQuitterAndTheTablePastASeatThatCannotBeWrittenTo()
    {
        InRoom(() => Game.Tap(Game.Find<HallButtonList>(), "btnStart"), () =>
        {
            using (OtherPlayer dead = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N")))
            using (OtherPlayer quitter = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N")))
            using (OtherPlayer third = new OtherPlayer(Game.Server.GamePort, "other-device-" + System.Guid.NewGuid().ToString("N")))
            {
                // seated in this order, each at the first free seat: the table is told seat by seat
                foreach (OtherPlayer p in new[] { dead, quitter, third })
                    p.Enter(Seat.Table.RoomId, 1);
                uint seat = Game.Server.State.InRoom[quitter.Uin].Seat;
                Assert.True(Game.Wait(() => !Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "quitter seated");
                // the moment after a hang-up: the server can't write to that connection, and it is still seated
                var sessions = (System.Collections.IDictionary)typeof(GameServer).GetField("_roomSessions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Game.Server);
                object session;
                // The dictionary itself is locked while its entry is read.
                lock (sessions) session = sessions[dead.Uin];
                ((System.Net.Sockets.TcpClient)session.GetType().GetField("Client").GetValue(session)).Client.Shutdown(System.Net.Sockets.SocketShutdown.Send);

                quitter.Leave();
                // Both the quitter and third must receive the quit for the quitter's uin, so the
                // message got past dead's unwritable seat.
                Assert.Equal(quitter.Uin, quitter.Out());
                Assert.Equal(quitter.Uin, third.Out());
                Assert.True(Game.Wait(() => Game.Active(Game.Find<UserSeatPanel>(), "IconInfo/" + Seats.SeatName(seat) + "/showJoin"), 10), "the quitter's seat is free");
            }
        });
    }

    // ---- helpers ----

    /// <summary>Enters a room from the hall by the given tap, runs the body in the room, and leaves for the hall.</summary>
    internal static void InRoom(System.Action enter, System.Action body)
    {
        // Each test starts from the hall, whatever state the previous test left behind.
        Game.ToHall();
        try
        {
            enter();
            Seats.EnterRoomWait();
            body();
        }
        finally
        {
            if (Game.Scene == "Game") Seats.LeaveRoom();
        }
    }
}
