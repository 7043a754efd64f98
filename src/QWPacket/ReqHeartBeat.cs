/*
 * Sends one heartbeat to the game server carrying the current tick count and a sequence index. It
 * returns that tick count so the caller can time the next send.
 */
using System;
using QWLib;

namespace QWPacket
{
	public class ReqHeartBeat : ReqMsgBase
	{
		private FishStructs.ClientHeartbeatRequest _msg = new FishStructs.ClientHeartbeatRequest();

		private long sendReq(int index)
		{
			long time = DateTime.Now.Ticks;
			_msg.time = time;
			_msg.field1 = index;
			Send(_msg, ServerType.GAME_SERVER);
			return time;
		}

		public static long sendRequest(int index)
		{
			var req = new ReqHeartBeat();
			return req.sendReq(index);
		}
	}
}
