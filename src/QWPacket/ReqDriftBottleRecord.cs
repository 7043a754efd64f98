/*
 * Asks the game server for the drift bottle record list, passing the numeric type chosen by the
 * caller.
 */
using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleRecord : QWLib.ReqMsgBase
    {
        public ReqDriftBottleRecord()
        {
        }

        public void req(uint type)
        {
            protoDriftBottleRecordRequest req = new protoDriftBottleRecordRequest();
            req.type = type;

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }
}
