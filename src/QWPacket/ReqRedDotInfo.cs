/*
 * Asks the game server for the red point statuses of the user whose uin DataUser holds.
 */
using QWLib;
using QWData;
using FishStructs;

namespace QWPacket
{
    public class ReqRedDotInfo : ReqMsgBase
    {
        public ReqRedDotInfo() : base()
        { }

        public void Req()
        {
            protoGetRedPointStatusRequest proto_msg = new protoGetRedPointStatusRequest();

            proto_msg.uin = DataModule<DataUser>.Instance.uin;
            this.Send(proto_msg, ServerType.GAME_SERVER);
        }
    }
}
