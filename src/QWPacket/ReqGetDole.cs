/*
 * Sends the dole claim as an AccountALMSRequest to the game server; DoleWindow's OK button calls
 * sendRequest.
 */
using QWLib;

namespace QWPacket
{
	public class ReqGetDole : ReqMsgBase
	{
		private FishStructs.AccountALMSRequest _msg = new FishStructs.AccountALMSRequest();

		public void sendReq()
		{
			Send(_msg, ServerType.GAME_SERVER);
		}

		public static void sendRequest()
		{
			ReqGetDole reqGetDole = new ReqGetDole();
			reqGetDole.sendReq();
		}
	}
}
