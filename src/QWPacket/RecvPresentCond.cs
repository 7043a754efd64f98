/*
 * Copies the server's present condition fields (type, vip, level, reverse2, per-time present limit
 * and total recharge) into a PresentPropsCondition. It then publishes that object as the
 * recvPresentBarbetteCondNotify UI event, and no data module keeps a copy here.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvPresentCond : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoPresentCondResponse recvMsg = new FishStructs.protoPresentCondResponse(msgdata);
            var result = new PresentPropsCondition();
            result.type = recvMsg.type;
            result.vip = recvMsg.vip;
            result.level = recvMsg.level;
            result.reverse2 = recvMsg.reverse2;

            result.presentLimitEveryTime = recvMsg.presentLimitEveryTime;
            result.totalRecharge = recvMsg.totalRecharge;

            EventSystem.SendEvent(Event_UI.recvPresentBarbetteCondNotify,result);
            return true;
        }
    }
}
