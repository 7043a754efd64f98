/*
 * Requests the current user's level from the game server. The uin is read when the request is
 * built, and the static helper builds one per call.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
	public class ReqUserLevel : ReqMsgBase
	{
		public ReqUserLevel()
		{
			protoUserLevelRequest req = new protoUserLevelRequest();
			req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
			msg = req;
		}

		public void sendReq()
		{
			this.Send(ServerType.GAME_SERVER);
		}

		public static void sendRequest()
		{
			ReqUserLevel reqUserLevel = new ReqUserLevel();
			reqUserLevel.sendReq();
		}
	}
}
