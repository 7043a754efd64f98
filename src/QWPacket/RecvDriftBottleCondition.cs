/*
 * Decodes the drift-bottle condition response, copies its eight fields into a
 * DriftBottleConditionModel, and passes that model to the manager, which stores it and raises
 * CONDITION_RESPONSE.
 */
using QWData;
using QWLib;
using UnityEngine;

namespace QWPacket
{
	public class RecvDriftBottleCondition : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			FishStructs.protoDriftBottleConditionResponse recv = new FishStructs.protoDriftBottleConditionResponse (msgdata);
			msgBody = recv;

            // The copy goes field by field. A field added to the response stays unseen by the rest
            // of the game until it is also copied here.
            DriftBottleConditionModel conditionData = new DriftBottleConditionModel();
            conditionData.curErrCount = recv.curErrCount;
            conditionData.totalRecharge = recv.totalRecharge;
            conditionData.maxChangePwdCount = recv.maxChangePwdCount;
            conditionData.curBottleCount = recv.curBottleCount;
            conditionData.duration = recv.duration;
            conditionData.maxErrCount = recv.maxErrCount;
            conditionData.maxBottleCount = recv.maxBottleCount;
            conditionData.vip = recv.vip;

            QWLib.MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.RecvCondition(conditionData);

            return base.OnRecv ();
		}
	}
}
