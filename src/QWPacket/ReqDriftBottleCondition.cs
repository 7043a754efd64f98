/*
 * Requests the drift bottle conditions from the game server, naming the player by the uin held in
 * the DataUser module, which must be set before req is called.
 */
using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleCondition : QWLib.ReqMsgBase
    {
        public ReqDriftBottleCondition()
        {
        }

        public void req()
        {
            protoDriftBottleConditionRequest req = new protoDriftBottleConditionRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }

}
