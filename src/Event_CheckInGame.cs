/// <summary>
/// Check-in game events, one per activity reply.
/// </summary>
public enum Event_CheckInGame
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiNotice,
}
