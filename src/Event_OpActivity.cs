/// <summary>
/// Generic activity reply keys. RecvOpActiList is first here but fourth in the other activity
/// enums, so numeric values differ.
/// </summary>
public enum Event_OpActivity
{
    RecvOpActiList,
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiNotice,
    RecvOpActiReward
}
