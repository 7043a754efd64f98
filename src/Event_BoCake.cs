/// <summary>
/// BoCake events. The first five members keep the order of the activity replies in
/// Event_LoginTurntableV2.
/// </summary>
public enum Event_BoCake
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiNotice,
    RecvOpActiReward,
    NotifyBoCake,
    RecvBroadCast,
}
