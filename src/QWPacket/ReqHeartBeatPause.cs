/*
 * Sends a pause-heartbeat request to the game server using a newly built message whose fields are
 * left unset.
 */
using QWLib;

namespace QWPacket
{
	public class ReqHeartBeatPause : ReqMsgBase
	{
		private FishStructs.protoPauseHeartbeatRequest _msg = new FishStructs.protoPauseHeartbeatRequest();

		private void sendReq()
		{
			Send(_msg, ServerType.GAME_SERVER);
		}

		public static void sendRequest()
		{
			var req = new ReqHeartBeatPause();
			req.sendReq();
		}
	}
}
