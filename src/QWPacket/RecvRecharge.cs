/*
 * Handles a recharge reply by decoding the message body, passing the whole response to
 * AccountManger and then reporting the message as handled.
 */
using UnityEngine;
using QWLib;

namespace QWPacket
{
    /// <summary>
    /// 充值响应
    /// </summary>
    public class RecvRecharge : QWLib.RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.RechargeRespone response = new FishStructs.RechargeRespone(msgdata);
            AccountManger.Instance.SetRechargeRespone(response);

            return true;
        }
    }
}
