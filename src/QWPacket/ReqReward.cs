/*
 * Sends a reward query to the game server; RecvReward reads a reqId field from the matching
 * response type.
 */
namespace QWPacket
{
    public class ReqReward : QWLib.ReqMsgBase
    {
        /// <summary>
        /// The single request object is reused, so each send overwrites all three fields of the
        /// previous one.
        /// </summary>
        FishStructs.protoQueryDictRewardRequest _msg = new FishStructs.protoQueryDictRewardRequest();
        public void send(string strid, uint type, uint reqId)
        {
            _msg.queryType = type;
            _msg.queryIdList = strid;
            _msg.reqId = reqId;
            Send(_msg, QWLib.ServerType.GAME_SERVER);
        }
    }
}
