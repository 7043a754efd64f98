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
    static Account Me => Game.Server.State.Accounts.Values.Single();
    static Seated Seat => Game.Server.State.InRoom[Me.Uin];
    static BaseGameMainPanel Main => Game.Find<BaseGameMainPanel>();

    [Fact]
    public void TheLockSkillUsesALockAndLocksAFishUntilItsTimeIsOver()
    {
        Game.ToHall();
        Game.Server.State.SkillMs[8000001] = 1500;
        Give(8000001, 2);
        InRoom(() =>
        {
            Assert.True(Game.Active(Main, "BtnLock"), "lock button shown");
            Assert.Equal("2", Game.Child<Text>(Main, "BtnLock/ItemCount").text);
            Bodies();
            Press("BtnLock/Button");
            Assert.True(Game.Wait(() => Game.Server.State.ItemCount(Me, 8000001) == 1, 10), "a lock was used");
            Assert.True(Game.Wait(() => Game.Server.State.Locked.TryGetValue(Me.Uin, out uint f) && f != 0, 10), "a fish locked");
            IRoomUser self = DataModule<DataGame>.Instance.room.getSelf();
            Assert.True(self.isLocking);
            Assert.Equal(Game.Server.State.Locked[Me.Uin], self.lockFishId);
            Assert.True(GameController.Instance.inputMgr.autoFire, "the lock fires on its own");
            Assert.True(Game.Wait(() => Game.Child<Text>(Main, "BtnLock/ItemCount").text == "1", 10), "count shown");
            // the skill's time (its cool-down) over: the lock ends and auto fire is as it was
            Assert.True(Game.Wait(() => !self.isLocking, 10), "lock ended");
            Assert.False(GameController.Instance.inputMgr.autoFire);
        });
    }

    [Fact]
    public void TheFrozenSkillStopsTheSceneForItsTime()
    {
        Game.ToHall();
        Game.Server.State.SkillMs[8000002] = 1500;
        Give(8000002, 1);
        InRoom(() =>
        {
            ISceneInfo scene = DataModule<DataGame>.Instance.scene;
            Press("BtnFrozen/Button");
            Assert.True(Game.Wait(() => scene.isFrozen, 10), "scene frozen");
            Assert.Equal(0u, Game.Server.State.ItemCount(Me, 8000002));
            Assert.True(Game.Wait(() => !scene.isFrozen, 10), "scene runs again");
        });
    }

    [Fact]
    public void WithoutLocksTheLockSkillOffersTheRecharge()
    {
        Game.ToHall();
        Give(8000001, 1);
        InRoom(() =>
        {
            Game.Server.State.AddItem(Me, 8000001, -1);
            Game.Server.PushBag(Me);
            Assert.True(Game.Wait(() => DataProps.Instance.SkillLock == null || DataProps.Instance.SkillLock.itemNum == 0, 10));
            Press("BtnLock/Button");
            Assert.True(Game.Wait(() => Notice() == LanguageManager.getValueEx(10190020), 5), "recharge offered: " + Notice());
            MessageNotify m = Game.Find<MessageNotify>();
            Game.Tap(m, Game.Active(m, "window/Icon/btnCancel") ? "window/Icon/btnCancel" : "window/Icon/btnClose");
            Assert.Equal(0u, Game.Server.State.ItemCount(Me, 8000001));
        });
    }

    [Fact]
    public void TheTorpedoButtonBlowsUpTheFishOnScreenForItsWorth()
    {
        Game.ToHall();
        Give(4000007, 2);
        InRoom(() =>
        {
            Assert.True(Game.Wait(() => Game.Child<Text>(Main, "BtnSendTorpedo/QWText").text == "2", 10), "torpedoes shown");
            Bodies();
            uint coin = Me.Coin;
            int alive = Game.Server.State.SceneFish[Seat.Table.SceneId].Keys.Count(id => !Seat.Table.Dead.Contains(id));
            Game.Tap(Main, "BtnSendTorpedo");
            Assert.True(Game.Wait(() => Game.Server.State.ItemCount(Me, 4000007) == 1, 10), "a torpedo was used");
            Assert.True(Game.Wait(() => Seat.Table.Dead.Count > 0, 10));
            uint worth = Game.Server.State.BagItems[4000007].SellPrice;
            Assert.Equal(coin + worth / (uint)Seat.Table.Dead.Count * (uint)Seat.Table.Dead.Count, Me.Coin);
            Assert.True(Game.Wait(() => Game.Child<Text>(Main, "BtnSendTorpedo/QWText").text == "1", 10), "count shown");
            Assert.True(Game.Wait(() => SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the purse");
            Assert.All(Seat.Table.Dead, id => Assert.True(DataModule<DataGame>.Instance.scene.isDead(id)));
        });
    }

    [Fact]
    public void ABrokePlayerIsOfferedTheDoleAndItsCoinsReachTheSeat()
    {
        Game.ToHall();
        uint keep = Me.Coin;
        Me.Coin = 0;
        try
        {
            InRoom(() =>
            {
                TapAt(Vector3.zero);
                Assert.True(Game.Wait(() => Game.Find<DoleWindow>() != null, 10), "dole window");
                DoleWindow w = Game.Find<DoleWindow>();
                Assert.Equal(Game.Server.State.DoleMoney.ToString(), Game.Child<Text>(w, "window/lbCoin").text);
                Game.Tap(w, "window/btnOK");
                Assert.True(Game.Wait(() => Me.Coin == Game.Server.State.DoleMoney, 10), "dole given");
                Assert.True(Game.Wait(() => SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the dole");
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
        Game.Server.State.DiamondFish[1] = 5;
        uint diamonds = Me.Diamond;
        try
        {
            InRoom(() =>
            {
                GameFish fish = Fish(1, 2);
                uint fishId = fish.id;
                TapAt(fish.transform.position);
                Assert.True(Game.Wait(() => Seat.Table.Dead.Contains(fishId), 10), "the fish was caught");
                Assert.Equal(diamonds + 5, Me.Diamond);
                Assert.True(Game.Wait(() => DataModule<DataGame>.Instance.gainMoney == 5, 10), "diamonds counted");
            });
            Assert.True(Game.Wait(() => Game.Find<CatchDiamondSettlementWindow>() != null, 10), "settlement shown");
            CatchDiamondSettlementWindow w = Game.Find<CatchDiamondSettlementWindow>();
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
            Game.Tap(Main, "BtnRecharge");
            Assert.True(Game.Wait(() => Game.Find<MarketWindow>() != null, 10), "market window");
            MarketWindow w = Game.Find<MarketWindow>();
            Game.Tap(w, "btnClose");
            Assert.True(Game.Wait(() => Game.Find<MarketWindow>() == null, 5), "market closed");
            Assert.Equal("GAME", Game.Scene);
            Assert.Equal(coin, Me.Coin);
        });
    }

    // ---- helpers ----

    /// <summary>Puts items in the account's bag and sends the bag, as the server does when it changes.</summary>
    static void Give(uint item, uint count)
    {
        uint now = Game.Server.State.ItemCount(Me, item);
        Game.Server.State.AddItem(Me, item, (long)count - now);
        Game.Server.PushBag(Me);
        Assert.True(Game.Wait(() => DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(item)?.itemNum == count, 10), "bag has " + item);
        Game.Frames(5);
    }

    /// <summary>A finger down and up on a skill button (its press-or-click trigger).</summary>
    static void Press(string path)
    {
        Assert.True(Game.Active(Main, path), path + " shown");
        LongPressOrClickEventTrigger t = Game.Child<LongPressOrClickEventTrigger>(Main, path);
        t.OnPointerDown(new PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        t.OnPointerUp(new PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        Game.Frames(2);
    }

    /// <summary>Enters a room by quick start, runs the body in the room, and leaves for the hall.</summary>
    static void InRoom(System.Action body)
    {
        Game.ToHall();
        try
        {
            Game.Tap(Game.Find<HallButtonList>(), "btnStart");
            Assert.True(Game.Wait(() => Game.Scene == "GAME" && Game.Find<UserSeatPanel>() != null, 20), "GAME scene");
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<GameFish>().Count(f => f.data != null) >= 3, 10), "the scene's fish swim");
            Game.Frames(5);
            body();
        }
        finally
        {
            if (Game.Scene == "GAME")
            {
                GameController.Instance.exitRoom();
                Assert.True(Game.Wait(() => Game.Scene == "HALL" && Game.Find<HallTopPanel>() != null, 20), "back in the HALL");
                Game.Frames(5);
            }
        }
    }

    static string SeatName(uint seat) => ((UserSeat)seat).ToString();

    static Text SeatText(uint seat, string path) => Game.Child<Text>(Game.Find<UserSeatPanel>(), "TextInfo/" + SeatName(seat) + "/" + path);

    static string Notice()
    {
        MessageNotify m = Game.Find<MessageNotify>();
        return m == null || !Game.Active(m, "window") ? null : Game.Child<Text>(m, "window/TextInfo/context").text;
    }

    /// <summary>
    /// The fish art (a "body" child with a collider, tagged Fish on the Fishs layer) is not shipped; the fish
    /// are given that body here, as their prefab would carry it.
    /// </summary>
    static void Bodies()
    {
        foreach (GameFish f in Object.FindObjectsOfType<GameFish>().Where(f => f.data != null))
        {
            if (f.transform.Find("body").GetComponents<Collider2D>().Length > 0) continue;
            GameObject body = f.transform.Find("body").gameObject;
            body.tag = "Fish";
            body.layer = LayerMask.NameToLayer("Fishs");
            body.AddComponent<CircleCollider2D>().radius = 0.5f;
        }
    }

    /// <summary>The live fish of shoal 1 at formation / index (DataFish id: shoal&lt;&lt;20 | formation&lt;&lt;8 | index).</summary>
    static GameFish Fish(uint formation, uint index)
    {
        uint id = (1u << 20) | (formation << 8) | index;
        Bodies();
        return Object.FindObjectsOfType<GameFish>().Single(f => f.data != null && f.id == id);
    }

    /// <summary>A finger down and up on the screen point over a world point, after the gun's cool-down.</summary>
    static void TapAt(Vector3 world)
    {
        System.DateTime until = System.DateTime.Now.AddMilliseconds(300);
        Game.Wait(() => System.DateTime.Now >= until, 5);
        Vector3 screen = GameController.Instance.theUICamera.WorldToScreenPoint(world);
        Input.SimulateTouch(new Vector2(screen.x, screen.y), TouchPhase.Began);
        Game.Frames(1);
        Input.SimulateTouch(new Vector2(screen.x, screen.y), TouchPhase.Ended);
        Game.Frames(1);
    }
}
