/*
 * Sends a resume-heartbeat request to the game server; HeartBeatManager.resume calls it before
 * returning to the normal state.
 */
using QWLib;

namespace QWPacket
{
	public class ReqHeartBeatResume : ReqMsgBase
	{
		private FishStructs.protoResumeHeartbeatRequest _msg = new FishStructs.protoResumeHeartbeatRequest();

		private void sendReq()
		{
			Send(_msg, ServerType.GAME_SERVER);
		}

		public static void sendRequest()
		{
			var req = new ReqHeartBeatResume();
			req.sendReq();
		}
	}
}
