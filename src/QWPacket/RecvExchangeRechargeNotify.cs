/*
 * Decodes an exchange-recharge notification, copies its five fields into a new result object and
 * broadcasts that object to UI listeners as a recvExchangeRechargeNotify event.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvExchangeRechargeNotify : RecvMsgBase
    {
        public RecvExchangeRechargeNotify()
            : base()
        {
        }


        override protected bool OnRecv()
        {
            base.OnRecv();

            protoExchangeRechargeNotify packet = new protoExchangeRechargeNotify(msgdata);

            // A new object is built for each packet, so each notification hands listeners its own
            // copy.
            var packData = new ExchangeRechargeResult();
            packData.rechargeId = packet.rechargeId;
            packData.exchangeId = packet.exchangeId;
            packData.uin = packet.uin;
            packData.itemId = packet.itemId;
            packData.rmb = packet.rmb;

            EventSystem.SendEvent(Event_UI.recvExchangeRechargeNotify, packData);

            return true;
        }
    }
}
