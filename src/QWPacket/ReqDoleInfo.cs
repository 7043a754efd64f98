/*
 * Sends an AccountALMSInfoRequest to the game server; sendRequest builds a new instance on each
 * call.
 */
using QWLib;

namespace QWPacket
{
	public class ReqDoleInfo : ReqMsgBase
	{
		private FishStructs.AccountALMSInfoRequest _msg = new FishStructs.AccountALMSInfoRequest();

		public void sendReq()
		{
			Send(_msg, ServerType.GAME_SERVER);
		}

		public static void sendRequest()
		{
			ReqDoleInfo reqDoleInfo = new ReqDoleInfo();
			reqDoleInfo.sendReq();
		}
	}
}
