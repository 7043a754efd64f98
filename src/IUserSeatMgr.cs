/*
 * Finds a seat by seat position, by user uin, or the local player's own.
 */
using QWData;


public interface IUserSeatMgr
{
    ISeatInfo getUserSeat(UserSeat seat);

    ISeatInfo getUserSeat(uint uin);

    ISeatInfo getSelfSeat();
}
