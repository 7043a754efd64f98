/// <summary>
/// Notifier that also shows a user's ticket score with gun level.
/// </summary>
public interface IShowTicketInfoMgr : IShowNotifyMgr
{
    void show(uint uin, int score, int gunLevel);
}
