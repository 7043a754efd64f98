/*
 * Decodes the takeback response, passes only its result field to the drift bottle manager's
 * RecvTakeBack, then runs the base receive handling.
 */
using FishStructs;

namespace QWPacket
{
    public class RecvDriftBottleTakeback : QWLib.RecvMsgBase
    {
        public RecvDriftBottleTakeback()
        {
        }

        protected override bool OnRecv()
        {
            protoDriftBottleTakebackResponse recv = new protoDriftBottleTakebackResponse(msgdata);
            msgBody = recv;
            QWLib.MonoManagerBase<QWLib.DriftBottleManager, QWLib.IDriftBottleManager>.Instance.RecvTakeBack(recv.result);
            return base.OnRecv();
        }
    }
}
