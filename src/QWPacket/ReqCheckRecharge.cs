/*
 * Asks the game server about a recharge's status by sending its id in a RechargeCheckExRequest.
 * The static sendRequest builds a new object for each call. An instance kept and reused through
 * the public sendReq overwrites the id in its single message before each send.
 */
using UnityEngine;

namespace QWPacket
{
    /// <summary>
    /// 客户端检测充值状态请求
    /// </summary>
    public class ReqCheckRecharge : QWLib.ReqMsgBase
    {
        private FishStructs.RechargeCheckExRequest _msg = new FishStructs.RechargeCheckExRequest();

        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="rechargeId">充值活动接口的充值ID</param>
        public void sendReq(uint rechargeId)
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
            var req = new ReqCheckRecharge();

            req.sendReq(rechargeId);
        }
    }
}
