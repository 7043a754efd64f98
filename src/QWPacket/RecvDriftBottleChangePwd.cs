/*
 * Decodes a change-password response, keeps it as msgBody, and hands only its result code to the
 * drift-bottle manager before base processing runs.
 */
using QWLib;
using UnityEngine;

namespace QWPacket
{
	public class RecvDriftBottleChangePwd : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			FishStructs.protoDriftBottleChangePwdResponse recv = new FishStructs.protoDriftBottleChangePwdResponse (msgdata);
			msgBody = recv;
			QWLib.MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.RecvChangePwd (recv.result);
			return base.OnRecv ();
		}
	}
}
