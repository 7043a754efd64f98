using UnityEngine;

namespace QWLib
{
    public interface IRechargeFundManager
    {
        /// <summary>
        /// 请求充值返还（基金）列表
        /// </summary>
        void ReqRechargeFundList();
        /// <summary>
        /// 请求领取充值返还（基金）
        /// </summary>
        void ReqReceiveRechargeFund(uint rechargeId);
    }
}
