using UnityEngine;

namespace QWLib
{
	public interface IPointsDrawManager
	{
        /// <summary>
        /// 请求 1.5周年庆典-有奖鉴定 活动详情接口
        /// </summary>
        void ReqOpActiDetial();

        /// <summary>
        /// 请求 1.5周年庆典-有奖鉴定 活动操作接口
        /// </summary>
        void ReqOpActiDo(string data);

        /// <summary>
        /// 请求 1.5周年庆典-有奖鉴定 操作历史
        /// </summary>
        void ReqOpActiDoHistory();

        /// <summary>
        /// 请求 1.5周年庆典-有奖鉴定 领奖
        /// </summary>
        void ReqOpActiReward();

        /// <summary>
        /// Reports whether the activity is open.
        /// </summary>
        bool IsPrizePoolWarOpen();
    }
}
