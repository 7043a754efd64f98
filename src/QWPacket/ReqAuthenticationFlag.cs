/*
 * Sends the game server a hall limit-id query with the user's uin plus channel, version code and
 * source from ClientInfo. These values are read at call time, so each req() uses the values
 * current at that moment.
 */
using QWLib;
using QWData;
using UnityEngine;

namespace QWPacket
{
    public class ReqAuthenticationFlag:ReqMsgBase
    {
        public void req()
        {
            FishStructs.protoHallLimitIdInfoRequest req = new FishStructs.protoHallLimitIdInfoRequest();
            req.uin = DataModule<DataUser>.Instance.uin;
            req.channel = Singleton<ClientInfo>.Instance.channel;
            req.version = Singleton<ClientInfo>.Instance.verCode;
            req.source = Singleton<ClientInfo>.Instance.source;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
