/// <summary>
/// Event keys for the pirate ship: the shared activity replies, a card ship reward, and treasure
/// do, reward, refresh and error signals.
/// </summary>
public enum Event_PirateShip
{
    RecvOpActiDetial,
    RecvOpActiDo,
    RecvOpActiDoHistory,
    RecvOpActiList,
    RecvOpActiNotice,
    RecvOpActiReward,
    CardShipReward,
    RecvTreasureReward,
    NotifyRefreshTreasureCoinAndRate,
    RecvTreasureDo,
    RecvTreasureRewardNotify,
    RecvErrorTreasureDo
}
