/*
 * Handles the extended recharge reply by decoding the message body and sending the whole response
 * out through the recvRechargeEx event.
 */
using UnityEngine;

namespace QWPacket
{
    /// <summary>
    /// 充值响应
    /// </summary>
    public class RecvRechargeEx : QWLib.RecvMsgBase
    {
        protected override bool OnRecv()
        {
            //充值响应
            FishStructs.RechargeResponeEx response = new FishStructs.RechargeResponeEx(msgdata);

            QWLib.EventSystem.SendEvent(Event_Commen.recvRechargeEx, response);
            return true;
        }
    }
}
