/// <summary>
/// Event keys for prize pool war: the shared activity replies plus award list and button refreshes.
/// </summary>
public enum Event_PrizePoolWar
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiList,
    RecvOpActiNotice,
    RecvOpActiReward,
    RefreshAwardList,
    RefreshButtonStatus
}
