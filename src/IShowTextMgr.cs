/// <summary>
/// 显示通知信息
/// </summary>
public interface IShowTextMgr
{
    IShowTicketInfoMgr ticketInfoMgr { get; }
    IShowNotifyMgr roomNameMgr { get; }
    /// <summary>
    /// These three are seat notifiers, so unlike roomNameMgr they also show per user and clear per
    /// seat.
    /// </summary>
    IShowSeatNotifyMgr hereMgr { get; }
    IShowSeatNotifyMgr vipEnterMgr { get; }
    IShowSeatNotifyMgr energyMgr { get; }
}
