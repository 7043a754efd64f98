/*
 * Decodes a bottle-making response and passes its result and id to the manager before handing off
 * to base processing.
 */
using QWLib;
using UnityEngine;

namespace QWPacket
{
	public class RecvDriftBottleMake : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			FishStructs.protoDriftBottleMakeResponse recv = new FishStructs.protoDriftBottleMakeResponse (msgdata);
			msgBody = recv;
			QWLib.MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.RecvMake (recv.result, recv.id);
			return base.OnRecv ();
		}
	}
}
