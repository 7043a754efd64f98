/*
 * Asks the update server for notices, sending the current language type as the version field
 * together with the client channel.
 */
using QWLib;

namespace QWPacket
{
    public class ReqNotice : ReqMsgBase
    {

        public void req()
        {
            FishStructs.UpdateSvrNoticeRequest request = new FishStructs.UpdateSvrNoticeRequest();
            request.version = (uint)MonoManagerBase<LanguageManager, ILanguageManager>.Instance.getCurLangType().type;
            request.channel = Singleton<ClientInfo>.Instance.channel;
            Send((FishStructs.MsgHead)request, ServerType.UPDATE_SERVER);
        }
    }
}
