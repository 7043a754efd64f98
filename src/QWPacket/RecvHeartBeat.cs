/*
 * Decodes a heartbeat reply and broadcasts its time as the recvHeartBeat event, which
 * HeartBeatManager records.
 */
using QWLib;

namespace QWPacket
{
	public class RecvHeartBeat : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			var respone = new FishStructs.ClientHeartbeatRespone(msgdata);
			EventSystem.SendEvent(Event_Commen.recvHeartBeat, respone.time);
			return true;
		}
	}
}
