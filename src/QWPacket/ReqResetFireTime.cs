/*
 * Sends a reset-fire-time notice to the game server carrying the current user's uin.
 */
using QWLib;

namespace QWPacket
{
	public class ReqResetFireTime : ReqMsgBase
	{
		public void Req()
		{
			var msg = new FishStructs.protoResetFireTimeNotify();
			msg.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
			Send(msg, ServerType.GAME_SERVER);
		}
	}
}
