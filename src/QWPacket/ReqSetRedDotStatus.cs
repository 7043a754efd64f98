/*
 * Asks the game server to set one red point's status and clear flag for the current user; each int
 * argument is cast to uint into the matching request field.
 */
using QWLib;
using QWData;
using FishStructs;

namespace QWPacket
{
    public class ReqSetRedDotStatus : ReqMsgBase
    {
        public ReqSetRedDotStatus() : base()
        { }

        public void Req(int type, int id, int status, int clearFlag)
        {
            protoSetRedPointStatusRequest proto_msg = new protoSetRedPointStatusRequest();

            proto_msg.uin = DataModule<DataUser>.Instance.uin;
            proto_msg.redPointType = (uint)type;
            proto_msg.redPointId = (uint)id;
            proto_msg.status = (uint)status;
            proto_msg.clearFlag = (uint)clearFlag;
            this.Send(proto_msg, ServerType.GAME_SERVER);
        }
    }
}
