/*
 * Handles the update server's switch reply: decodes it, stores the customer service info and
 * service time in DataService, hands the flags to SwitchManager, then tells UpdateManager to
 * finish.
 */
using QWLib;
using FishStructs;
using QWData;



 namespace  QWPacket
{
	/// <summary>
	/// 升级服务器通知开关
	/// </summary>
    public class RecvUpdateSwitchResp : RecvMsgBase
    {
        public RecvUpdateSwitchResp()
            :base()
        {
        }

        protected override bool OnRecv()
        {
			UpdateSvrSwitchRespone data = new UpdateSvrSwitchRespone(msgdata);
			DataService.Instance.InitServiceInfo(data.customer);
			DataService.Instance.InitServiceTime(data.serviceTime);
			SwitchManager.Instance.OnRecvSwitch(data.data.ToArray(),ServerType.UPDATE_SERVER);
			UpdateManager.Instance.finish();
            return true;
        }
    }
}
