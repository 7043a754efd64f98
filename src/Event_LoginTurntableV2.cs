/// <summary>
/// Event keys for the second turntable: the shared activity replies plus free and paid spin
/// signals.
/// </summary>
public enum Event_LoginTurntableV2
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiList,
    RecvOpActiNotice,
    RecvOpActiReward,
    FreeClick,
    FreeTurnStop,
    PayTurnStop,
    PayButtonActive
}
