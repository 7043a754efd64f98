/// <summary>
/// BoCake events.
/// </summary>
public enum Event_BoCake
{
    /// <summary>
    /// Values count up from 0 in this order, so inserting a member renumbers every later one.
    /// </summary>
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiNotice,
    RecvOpActiReward,
    NotifyBoCake,
    RecvBroadCast,
}
