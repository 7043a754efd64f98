/*
 * Message notifier, plus a seat variant that shows per user and clears per seat.
 */
using QWData;

public interface IShowNotifyMgr
{

    void show(string msg);
}

public interface IShowSeatNotifyMgr : IShowNotifyMgr
{
    void show();
    void show(IRoomUser user);

    void clear(UserSeat seat);
}
