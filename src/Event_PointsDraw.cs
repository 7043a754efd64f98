/// <summary>
/// Event keys for points draw: the shared activity replies plus grab selection, card flop and
/// target fish refresh.
/// </summary>
public enum Event_PointsDraw
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiList,
    RecvOpActiNotice,
    RecvOpActiReward,
    SelectGrap,
    PlayEnd,
    FlopCard,
    RefreshTargetFishNumber,
    ForbidFlop
}
