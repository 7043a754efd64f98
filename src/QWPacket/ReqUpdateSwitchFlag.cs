/*
 * Builds the update server's switch request from the version code, channel and source held by
 * ClientInfo, and sends it when req is called.
 */
using FishStructs;
using QWLib;
using UnityEngine;


 namespace  QWPacket
{
	/// <summary>
	/// 更新服获取开关状态
	/// </summary>
    public class ReqUpdateSwitchFlag : ReqMsgBase
    {
        public ReqUpdateSwitchFlag()
        : base()
        {
        }

        public void req()
        {
			UpdateSvrSwitchRequest req = new UpdateSvrSwitchRequest();
			req.version = Singleton<ClientInfo>.Instance.verCode;
            req.channel = Singleton<ClientInfo>.Instance.channel;
			req.source = Singleton<ClientInfo>.Instance.source;
			
			Send(req, ServerType.UPDATE_SERVER);
        }
    }
}
