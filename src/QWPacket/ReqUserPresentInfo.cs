/*
 * Sends the game server a present-info request identified by the current user's uin, with no other
 * fields set here.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqUserPresentInfo : ReqMsgBase
    {
        public ReqUserPresentInfo()
            : base()
        {

        }


        public void Request()
        {
            protoUserPresentInfoRequest protoUserPresentInfoRequest = new protoUserPresentInfoRequest();
            // The uin is read from the user data module at call time, so it must be set before
            // Request is called.
            protoUserPresentInfoRequest.uin = DataModule<DataUser>.Instance.uin;
            Send(protoUserPresentInfoRequest, ServerType.GAME_SERVER);
        }
    }
}
