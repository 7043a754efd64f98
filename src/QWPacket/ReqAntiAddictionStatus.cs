/*
 * Sends a protoUserTotalOnlineRequest carrying the current user's uin to the game server to ask
 * for the anti-addiction status.
 */
using QWLib;
using FishStructs;
using QWData;

namespace QWPacket
{
    public class ReqAntiAddictionStatus : ReqMsgBase
    {
        public ReqAntiAddictionStatus()
            : base()
        {
        }

        public void Req()
        {
            protoUserTotalOnlineRequest msg = new protoUserTotalOnlineRequest();
            // Uses the uin held in DataUser at send time.
            msg.uin = DataUser.Instance.uin;
            Send((MsgHead)msg, ServerType.GAME_SERVER);
        }
    }
}
