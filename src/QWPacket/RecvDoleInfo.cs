/*
 * Parses the dole info reply and passes its alms count and money to DoleManager.SetDoleInfo.
 */
using QWLib;

namespace QWPacket
{
	public class RecvDoleInfo : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			FishStructs.AccountALMSInfoRespone accountALMSInfoRespone = new FishStructs.AccountALMSInfoRespone(msgdata);
			ManagerBase<DoleManager, IDoleManager>.Instance.SetDoleInfo(accountALMSInfoRespone.alms, accountALMSInfoRespone.money);
			return true;
		}
	}
}
