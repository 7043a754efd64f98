/// <summary>
/// Event keys for minesweeper. The six shared activity replies come first, then UI actions for
/// betting, thunder points, filtering and records. The rest cover adding, robbing, removing and
/// returning red envelopes.
/// </summary>
public enum Event_Minesweeper
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiList,
    RecvOpActiNotice,
    RecvOpActiReward,
    BetBtnClick,
    BetNumberClick,
    ThunderPointClick,
    FilterClick,
    FilterConfirm,
    RecordChange,
    RemoveRedEnvelope,
    OnRemoveRedEnvelopeUIStart,
    OnRemoveRedEnvelopeUIEnd,
    RobRedEnvelope,
    AddRedEnvelope,
    RefreshPlayerList,
    ReturnRedEnvelop
}
