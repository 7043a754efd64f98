// Test helper: what the room's seats and message box show.
using UnityEngine.UI;

public static class Seats
{
    public static string SeatName(uint seat) => ((UserSeat)seat).ToString();

    public static Text SeatText(uint seat, string path) => Game.Child<Text>(Game.Find<UserSeatPanel>(), "TextInfo/" + SeatName(seat) + "/" + path);

    public static string Notice()
    {
        MessageNotify m = Game.Find<MessageNotify>();
        return m == null || !Game.Active(m, "window") ? null : Game.Child<Text>(m, "window/TextInfo/context").text;
    }
}
