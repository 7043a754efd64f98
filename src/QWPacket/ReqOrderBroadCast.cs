/*
 * Builds an order-broadcast request that carries only the current user's uin; the constructor
 * stores it in the inherited msg field.
 */
using QWLib;
using FishStructs;

namespace QWPacket {
    public class ReqOrderBroadCast : ReqMsgBase {
        public ReqOrderBroadCast()
        {
            OrderBroadcastRequest req = new OrderBroadcastRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            msg = req;
        }
    }
}
