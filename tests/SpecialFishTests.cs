// The special fish of the god-of-wealth room (chest, boat, ticket fish, god of wealth), caught by taps.
using System.Linq;
using GameServerStub;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test enters the god-of-wealth room through InRoom, gets one special fish from
/// Seats.Fish(601, n), with n choosing chest, boat, ticket fish or god, taps it, and checks the
/// client against the server's state.
/// </summary>
public class SpecialFishTests
{
    static Account Me => Game.Server.State.Accounts[DataUser.Instance.uin];
    static Seated Seat => Game.Server.State.InRoom[Me.Uin];
    static uint Gun => Game.Server.State.GunLevels[Seat.GunId];

    [Fact]
    public void AChestsItemsFlyToTheGunAreToastedAndFillTheBag()
    {
        InRoom(() =>
        {
            const uint item = 4000002;
            // Both are read before the tap, so the bag should end at had + num: with 3 held and a
            // chest of 5, the count becomes 8.
            uint num = Game.Server.State.ChestItems[item], had = Game.Server.State.ItemCount(Me, item);
            GameFish chest = Seats.Fish(601, 1);
            string name = chest.data.config.Name;
            Seats.TapAt(chest.transform.position);
            GetItemEffect fly = null;
            Assert.True(Game.Wait(() => (fly = Game.Find<GetItemEffect>()) != null, 10), "the items fly");
            Assert.Equal("x" + num, Game.Child<Text>(fly, "Text").text);
            Assert.Equal(had + num, Game.Server.State.ItemCount(Me, item));
            // The client's bag updates later than the server, so the check waits; the ?. covers an
            // item the bag has no entry for yet.
            Assert.True(Game.Wait(() => DataBackpack.Instance.GetBackpackItemInfoModelByItemId(item)?.itemNum == had + num, 10), "the bag's count grew");
            // The expected toast fills the localized format with the chest's name, the count and
            // the bag item's name, all read before the tap.
            string toast = string.Format(LanguageManager.getValueEx(10190036), name, num, Game.Server.State.BagItems[item].Name);
            Assert.True(Game.Wait(() => BagTests.Toasts().Contains(toast), 5), "the toast");
            Vector3 gun = GameController.getUserSeat(Me.Uin).gunPoint;
            // The fly effect ends at the seat's gunPoint, allowing up to 0.01 of distance for
            // float error.
            Assert.True(Game.Wait(() => Vector3.Distance(fly.transform.position, gun) < 0.01f, 10), "at the gun");
        });
    }

    [Fact]
    public void TheBoatPaysEachCatchAndSwimsOn()
    {
        InRoom(() =>
        {
            GameFish boat = Seats.Fish(601, 2);
            // The payout is the fish kind's Multiple times the gun level, for example 20 × 50 =
            // 1000.
            uint id = boat.id, pay = Game.Server.State.FishKinds[boat.data.typeid].Multiple * Gun;
            for (int shot = 1; shot <= 2; shot++)
            {
                // Coin and level are read again before each shot, because the previous catch
                // changed them.
                uint coin = Me.Coin, lv = Me.Level;
                Seats.TapAt(boat.transform.position);
                // Each shot costs one gun level in coin, and the catch adds pay plus any level-up
                // reward from lv: with 10000 coins, gun 50, pay 1000 and no level-up, 10950 is
                // expected.
                Assert.True(Game.Wait(() => Me.Coin == coin - Gun + pay + Seats.LevelPay(Me, lv), 10), "catch " + shot + " paid");
                Assert.True(Game.Wait(() => Seats.SeatText(Seat.Seat, "User/ScoreCount").text == Me.Coin.ToString(), 10), "the seat shows it");
                // The same id on a live, active boat shows that a catch does not remove it.
                Assert.True(!boat.isDead && boat.id == id && boat.gameObject.activeInHierarchy, "the boat swims on");
            }
        });
    }

    [Fact]
    public void ATicketFishShowsItsTicketsAndCreditsThem()
    {
        InRoom(() =>
        {
            // a gun below level 10 is worth no tickets: the third gun (level 50) pays 5 times the fish's DynScore
            uint[] guns = Game.Server.State.RoomGuns[Seat.Table.RoomId];
            string buttons = "IconInfo/" + Seats.SeatName(Seat.Seat) + "/showUser/GunInfo/";
            // Each gunAdd tap moves the seat one gun up the room's list, so two taps lead from the
            // first gun to guns[2].
            Game.Tap(Game.Find<UserSeatPanel>(), buttons + "gunAdd");
            Game.Tap(Game.Find<UserSeatPanel>(), buttons + "gunAdd");
            Assert.True(Game.Wait(() => Seat.GunId == guns[2], 10), "the third gun");
            GameFish fish = Seats.Fish(601, 3);
            uint dyn = (uint)fish.data.config.DynScore;
            // Integer division gives the ticket factor: 50 / 10 = 5 below level 100, while level
            // 200 gives 200 / 100 = 2.
            uint factor = Gun < 100 ? Gun / 10 : Gun / 100, ticket = Me.Ticket;
            Seats.TapAt(fish.transform.position);
            string text = dyn + "*" + factor + "</color>";
            // The notice sits under ShowTicketInfoMgr and contains the sum as DynScore*factor, for
            // example "4*5</color>".
            Assert.True(Game.Wait(() => Object.FindObjectsOfType<ShowNotifyItem>().Any(i => i.transform.parent == Game.Find<ShowTicketInfoMgr>().transform && Game.Child<Text>(i, "Text").text.Contains(text)), 10), "the tickets shown");
            Assert.Equal(ticket + dyn * factor, Me.Ticket);
            Assert.True(Game.Wait(() => DataUser.Instance.lottery == Me.Ticket, 10), "the player's tickets");
        });
    }

    [Fact]
    public void TheGodOfWealthsRollersPlayThenItPays()
    {
        InRoom(() =>
        {
            GameFish god = Seats.Fish(601, 4);
            uint coin = Me.Coin, lv = Me.Level, multiple = Game.Server.State.FishKinds[god.data.typeid].Multiple;
            Seats.TapAt(god.transform.position);
            GodOfWealthEffect rollers = null;
            Assert.True(Game.Wait(() => (rollers = Game.Find<GodOfWealthEffect>()) != null, 10), "the rollers play");
            // The coins are credited on the server as soon as the rollers start, before any
            // CoinEffect appears.
            Assert.Equal(coin - Gun + multiple * Gun + Seats.LevelPay(Me, lv), Me.Coin);
            Assert.Null(Game.Find<CoinEffect>());
            // a second later they stop (on the multiple, score / gun level) and the gold shows
            Assert.True(Game.Wait(() => Game.Active(rollers, "Gold"), 5), "the rollers stopped");
            // The god stays dead but keeps its data until its rollers finish.
            Assert.True(god.isDead && god.data != null, "the god waits for its rollers");
            Assert.True(Game.Wait(() => Game.Find<CoinEffect>() != null, 10), "then its coins fly");
            Assert.False(rollers.gameObject.activeInHierarchy);
        });
    }

    /// <summary>Enters the god-of-wealth room from the hall's fishing copy, runs the body, and leaves for the hall.</summary>
    static void InRoom(System.Action body)
    {
        // The first action taps through from the hall to the copy window's god-of-wealth entry,
        // and the second runs inside the room.
        GameRoomTests.InRoom(() =>
        {
            Game.Tap(Game.Find<HallRoomListPanel>(), "RoomItem4/back");
            Assert.True(Game.Wait(() => Game.Find<FishingCopyWindow>() != null, 5), "copy window");
            Game.Frames(3);
            Game.Tap(Game.Find<FishingCopyWindow>(), "window/ConsecutiveDays/Viewport/Content/Room_GodOfWealth");
        }, () =>
        {
            // A wrong room makes every test fail here, before its body runs.
            Assert.Equal(Game.Server.State.GodOfWealthRoom, Seat.Table.RoomId);
            body();
        });
    }
}
