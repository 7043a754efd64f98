using UnityEngine;

using QWData;

namespace QWLib
{
	public interface IPrizePoolWarManager
	{
        /// <summary>
        /// 请求 5周年庆典-奖池争霸 活动详情接口
        /// </summary>
        void ReqOpActiDetial();

        /// <summary>
        /// 请求 5周年庆典-奖池争霸 活动操作接口
        /// </summary>
        void ReqOpActiDo(string doData);

        /// <summary>
        /// 请求 5周年庆典-奖池争霸 操作历史
        /// </summary>
        void ReqOpActiDoHistory();

        /// <summary>
        /// 请求 5周年庆典-奖池争霸 领奖
        /// </summary>
        void ReqOpActiReward(RewardType doIdList, string rewardData = "");

        /// <summary>
        /// 请求 5周年庆典-奖池争霸 通告
        /// </summary>
        void ReqOpActiNotice();

        /// <summary>
        /// Reports whether the activity is open.
        /// </summary>
        bool IsPrizePoolWarOpen();

        /// <summary>
        /// Recomputes the red dot state.
        /// </summary>
        void CheckRedDot();

        void CheckToggleRedDot();

    }
}
