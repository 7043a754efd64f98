/*
 * Builds a wealth ranking request for the current user and sends it to the game server.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class ReqRank : ReqMsgBase
    {
		// 请求排行数据
        public void Request()
        {
            MsgHead msg = null;
            protoWealthRankRequestV2 sendData = new protoWealthRankRequestV2();
            sendData.uin = DataUser.Instance.uin;
            // Type 1 is the only type RecvRank accepts.
            sendData.type = 1;
            msg = sendData;

            Send(msg, ServerType.GAME_SERVER);
        }
    }
}
