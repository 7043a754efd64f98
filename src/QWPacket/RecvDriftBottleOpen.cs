/*
 * Decodes an open-bottle response into a DriftBottleOpenModel and gives that model to the manager,
 * which raises OPEN_RESPONSE.
 */
using QWData;
using QWLib;
using UnityEngine;

namespace QWPacket
{
	public class RecvDriftBottleOpen : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			FishStructs.protoDriftBottleOpenResponse recv = new FishStructs.protoDriftBottleOpenResponse (msgdata);

            DriftBottleOpenModel openModel = new DriftBottleOpenModel();
            openModel.result = recv.result;
            openModel.leftErrCount = recv.leftErrCount;
            // Only the first bottle item is copied. With a null or empty list, type, id and num
            // keep their zero defaults.
            if (Extension.IsNullOrDestroyed(recv.vecBottleItem) == false && recv.vecBottleItem.Count > 0)
            {
                openModel.type = recv.vecBottleItem[0].type;
                openModel.id = recv.vecBottleItem[0].id;
                openModel.num = recv.vecBottleItem[0].num;
            }

            msgBody = recv;            
            QWLib.MonoManagerBase<DriftBottleManager, IDriftBottleManager>.Instance.RecvOpen(openModel);		
            return base.OnRecv ();
        }
	}
}
