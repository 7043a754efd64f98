// Test helper: entering and leaving the room, its fish and taps, what its seats and message box show.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public static class Seats
{
    public static string SeatName(uint seat) => ((UserSeat)seat).ToString();

    public static Text SeatText(uint seat, string path) => Game.Child<Text>(Game.Find<UserSeatPanel>(), "TextInfo/" + SeatName(seat) + "/" + path);

    public static string Notice()
    {
        MessageNotify m = Game.Find<MessageNotify>();
        return m == null || !Game.Active(m, "window") ? null : Game.Child<Text>(m, "window/TextInfo/context").text;
    }

    /// <summary>Waits for the GAME scene with the player seated and the scene's fish swimming.</summary>
    public static void EnterRoomWait()
    {
        // The energy that catches gather lasts across tests: cleared, no test's catches reach the energy gun but its own.
        lock (Game.Server.State.Lock) Game.Server.State.Energy.Clear();
        Assert.True(Game.Wait(() => Game.Scene == "Game" && Game.Find<UserSeatPanel>() != null, 20), "GAME scene");
        Assert.True(Game.Wait(() => Object.FindObjectsOfType<GameFish>().Count(f => f.data != null) >= 3, 10), "the scene's fish swim");
        Game.Frames(5);
    }

    public static void LeaveRoom()
    {
        GameController.Instance.exitRoom();
        Assert.True(Game.Wait(() => Game.Scene == "HALL" && Game.Find<HallTopPanel>() != null, 20), "back in the HALL");
        Game.Frames(5);
    }

    /// <summary>The coins of the level rewards paid to the player since he was at level from (a catch's exp may reach the next level).</summary>
    public static uint LevelPay(GameServerStub.Account me, uint from) => (uint)Enumerable.Range((int)from + 1, (int)(me.Level - from))
        .Sum(l => Game.Server.State.LevelRewards.TryGetValue((uint)l, out uint r) ? Game.Server.State.Rewards[r].coin : 0);

    /// <summary>The live fish of shoal 1 at formation / index (DataFish id: shoal&lt;&lt;20 | formation&lt;&lt;8 | index).</summary>
    public static GameFish Fish(uint formation, uint index)
    {
        uint id = (1u << 20) | (formation << 8) | index;
        return Object.FindObjectsOfType<GameFish>().Single(f => f.data != null && f.id == id);
    }

    /// <summary>
    /// A finger down and up on the screen point over a world point, a little later than the last shot (the gun's
    /// cool-down, Gun_Speed ms, runs on the clock).
    /// </summary>
    public static void TapAt(Vector3 world)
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
