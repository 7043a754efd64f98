/*
 * Decodes the limit response and forwards only its status field to UI listeners through the event
 * system.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
	public class RecvIAlnonixLimit : RecvMsgBase
	{
		public RecvIAlnonixLimit() : base()
		{
		}


		override protected bool OnRecv()
		{
			protoIappAlnonixLimitResp resp = new protoIappAlnonixLimitResp(msgdata);

			EventSystem.SendEvent(Event_UI.recvIAlnonixLimitResponse, resp.status);
			return true;
		}
	}
}
