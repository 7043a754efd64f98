/*
 * Sends the game server a recharge id inside a BuyRetDiscountGiftRequest message. Callers go
 * through the static sendRequest, because sendReq is private. A new request object is built on
 * each call, so no message state is shared between sends.
 */
using UnityEngine;

namespace QWPacket
{
    /// <summary>
    /// 充值（兔子迅）后发来的支付结果通知
    /// </summary>
    public class ReqAlnonixResult : QWLib.ReqMsgBase
    {
        private FishStructs.BuyRetDiscountGiftRequest _msg = new FishStructs.BuyRetDiscountGiftRequest();

        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="rechargeId">充值活动接口的充值ID</param>
        private void sendReq(uint rechargeId)
        {
            _msg.recharge_id = rechargeId;
            Send(_msg, QWLib.ServerType.GAME_SERVER);
        }

        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="rechargeId">充值活动接口的充值ID</param>
        public static void sendRequest(uint rechargeId)
        {
            var req = new ReqAlnonixResult();

            req.sendReq(rechargeId);
        }
    }
}
