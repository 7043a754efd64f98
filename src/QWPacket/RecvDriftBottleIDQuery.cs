/*
 * Decodes an ID query response, keeps it as msgBody, and forwards only its result code to the
 * manager, which raises ID_QUERY.
 */
using QWLib;
using UnityEngine;

namespace QWPacket
{
	public class RecvDriftBottleIDQuery : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			FishStructs.protoDriftBottleQueryResponse recv = new FishStructs.protoDriftBottleQueryResponse (msgdata);
			msgBody = recv;
			QWLib.MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.RecvIDQuery (recv.result);
			return base.OnRecv ();
		}
	}
}
