/*
 * Sends a common-dict request for one id, tagged with the current user's uin, to the game server;
 * sendReq builds a new request object on every call.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class ReqtDictCommen : ReqMsgBase
    {
        protoCommonDictRequest req = new protoCommonDictRequest();
        private void sendRequest(uint typeId)
        {
            req.uin = DataModule<DataUser>.Instance.uin;
            req.id = typeId;

            Send(req, ServerType.GAME_SERVER);
        }

        static public void sendReq(uint typeId)
        {
            ReqtDictCommen req = new ReqtDictCommen();
            req.sendRequest(typeId);
        }
    }
}
