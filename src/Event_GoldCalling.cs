/// <summary>
/// Event keys for gold calling: the shared activity replies plus activation button, reward and hide
/// signals.
/// </summary>
public enum Event_GoldCalling
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiList,
    RecvOpActiNotice,
    RecvOpActiReward,
    ActivationButton,
    ActivationReward,
    HideReward
}
