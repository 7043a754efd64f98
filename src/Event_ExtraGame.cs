/// <summary>
/// Event keys raised when the extra-game list and pre-entry reply arrive.
/// </summary>
public enum Event_ExtraGame
{
    RecvExtraGameList,
    RecvEnterExtraGamePre
}
