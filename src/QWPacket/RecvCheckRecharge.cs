/*
 * Handles the reply to a recharge status check by decoding the message body and raising the
 * recvAlnonixCheck event with only the recharge id.
 */
using UnityEngine;

namespace QWPacket
{
    /// <summary>
    /// 客户端检测充值状态响应
    /// </summary>
    public class RecvCheckRecharge : QWLib.RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.RechargeCheckExRespone response = new FishStructs.RechargeCheckExRespone(msgdata);
           
            QWLib.EventSystem.SendEvent(Event_Commen.recvAlnonixCheck, response.recharge_id);
            return true;
        }
    }
}
