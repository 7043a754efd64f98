/*
 * Decodes a skill duration notice, sends it with recvPropsCDResponse, and returns whatever the
 * base handler returns.
 */
using FishStructs;
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
	public class RecvSkillCDTimeNotify : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			protoUserSkillDurationNotify protoUserSkillDurationNotify = new protoUserSkillDurationNotify(msgdata);
			EventSystem.SendEvent(Event_UI.recvPropsCDResponse, protoUserSkillDurationNotify);
			return base.OnRecv();
		}
	}
}
