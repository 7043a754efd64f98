// The bomb fish of the room (type bomb, freeze bomb, full-screen bomb), caught by taps on them.
using System.Linq;
using GameServerStub;
using QWData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BombFishTests
{
    /// <summary>
    /// The stub server's account for the client's logged-in uin; it reads live server state, so
    /// each use sees what the server has credited so far.
    /// </summary>
    static Account Me => Game.Server.State.Accounts[DataUser.Instance.uin];
    static Seated Seat => Game.Server.State.InRoom[Me.Uin];
    /// <summary>
    /// Scans the scene on every use for fish that have data and are not dead, so reading it before
    /// and after a tap gives different sets.
    /// </summary>
    static GameFish[] Live => Object.FindObjectsOfType<GameFish>().Where(f => f.data != null && !f.isDead).ToArray();
    /// <summary>
    /// A catch pays the fish kind's Multiple times the level of the seat's current gun: Multiple 3
    /// with gun level 10 pays 30.
    /// </summary>
    static uint Pay(uint type) => Game.Server.State.FishKinds[type].Multiple * Game.Server.State.GunLevels[Seat.GunId];

    [Fact]
    public void ATypeBombCaughtCatchesTheFishOfItsTargetKindPlaysItsChainAndPaysAll()
    {
        GameSkillsTests.InRoom(() =>
        {
            // Single requires exactly one type-5 fish in the room; none, or two, make it throw.
            GameFish bomb = Live.Single(f => f.data.typeid == 5);
            // Targets are matched by writing the type id as a string and comparing it with the
            // bomb's config.Target.
            GameFish[] targets = Live.Where(f => f.data.typeid.ToString() == bomb.data.config.Target).ToArray();
            Assert.Equal(2, targets.Length);
            // Taken before the tap, since the shot itself costs one gun level from the purse.
            uint coin = Me.Coin, lv = Me.Level, level = Game.Server.State.GunLevels[Seat.GunId];
            Seats.TapAt(bomb.transform.position);
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<TypeBombEffect>().Length == targets.Length, 10), "the chain plays to each target");
            // each chain's light point stands on a body the chain placed
            Vector3[] bodies = Object.FindObjectsOfType<TypeBombBodyEffect>().Select(b => b.transform.position).ToArray();
            Assert.All(Object.FindObjectsOfType<TypeBombEffect>(), e => Assert.Contains(e.transform.Find("Body/LightPoint").position, bodies));
            Game.Frames(5);
            // Rechecked five frames later, so chains added after the first wait would fail the
            // test.
            Assert.Equal(targets.Length, Object.FindObjectsOfType<TypeBombEffect>().Length);
            Assert.All(targets.Append(bomb), f => Assert.True(f.isDead && Seat.Table.Dead.Contains(f.id)));
            // With gun level 10, Pay(5) = 200, Pay(1) = 20 and two targets, a purse of 1000 ends
            // at 1000 - 10 + 200 + 40 = 1230, plus what LevelPay gives for levels gained since lv.
            Assert.Equal(coin - level + Pay(5) + (uint)targets.Length * Pay(1) + Seats.LevelPay(Me, lv), Me.Coin);
            Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows the purse");
        });
    }

    [Fact]
    public void AFreezeBombCaughtFreezesTheFishWhichMoveAgainAfterIt()
    {
        Game.ToHall();
        // ToHall comes first so that InRoom enters afresh with SkillMs[8000002] already at 2000.
        Game.Server.State.SkillMs[8000002] = 2000;
        GameSkillsTests.InRoom(() =>
        {
            ISceneInfo scene = DataModule<DataGame>.Instance.scene;
            GameFishMove other = Live.First(f => f.data.typeid == 1).GetComponent<GameFishMove>();
            GameFish bomb = Live.Single(f => f.data.typeid == 6);
            Seats.TapAt(bomb.transform.position);
            Assert.True(Game.Wait(() => scene.isFrozen, 10), "the fish freeze");
            Assert.True(bomb.isDead && Seat.Table.Dead.Contains(bomb.id));
            float at = other.CurPercent;
            Game.Frames(10);
            // Progress that stays unchanged over ten frames shows the fish are halted, and the
            // next wait needs it to pass this value.
            Assert.Equal(at, other.CurPercent);
            Assert.True(Game.Wait(() => !scene.isFrozen && other.CurPercent > at, 10), "the fish move again");
        });
    }

    [Fact]
    public void AFullScreenBombCaughtCatchesTheFishOnTheScreenAndItsBurstShowsTheTotal()
    {
        GameSkillsTests.InRoom(() =>
        {
            GameFish[] onScreen = Live;
            GameFish bomb = onScreen.Single(f => f.data.typeid == 7);
            uint coin = Me.Coin, lv = Me.Level, level = Game.Server.State.GunLevels[Seat.GunId];
            // Summed over every fish captured before the tap, the bomb included: pays of 300, 20
            // and 20 give 340.
            uint total = (uint)onScreen.Sum(f => Pay(f.data.typeid));
            Seats.TapAt(bomb.transform.position);
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<BombBurstEffect>().Length == 1, 10), "the burst shows");
            Game.Frames(5);
            BombBurstEffect burst = Game.Find<BombBurstEffect>();
            Assert.Equal(total.ToString(), Game.Child<Text>(burst, "BombBurst/Number/Gold").text);
            Assert.All(onScreen, f => Assert.True(f.isDead && Seat.Table.Dead.Contains(f.id)));
            Assert.Equal(coin - level + total + Seats.LevelPay(Me, lv), Me.Coin);
        });
    }
}
