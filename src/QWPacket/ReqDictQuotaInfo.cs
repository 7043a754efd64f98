/*
 * Builds a quota-info request tagged with the current user's uin and sends it to the game server.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqDictQuotaInfo : ReqMsgBase
    {
        public ReqDictQuotaInfo()
            : base()
        {

        }


        public void Request(DictQuotaInfoType type)
        {
            protoDictQuotaInfoRequest protoDictQuotaInfoRequest = new protoDictQuotaInfoRequest();
            protoDictQuotaInfoRequest.uin = DataModule<DataUser>.Instance.uin;
            // The enum is cast to its numeric value for the wire; RecvDictQuotaInfo acts on a
            // returned entry only when its type is 6.
            protoDictQuotaInfoRequest.type = (uint)type;
            Send(protoDictQuotaInfoRequest, ServerType.GAME_SERVER);
        }
    }
}
