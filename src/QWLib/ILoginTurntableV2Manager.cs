using UnityEngine;

namespace QWLib
{
	/// <summary>
	/// Request contract for the login turntable activity.
	/// </summary>
	public interface ILoginTurntableV2Manager
	{
        /// <summary>
        /// 请求 1.18登录转盘活动 活动详情接口
        /// </summary>
        void ReqOpActiDetial();

        /// <summary>
        /// 请求 1.18登录转盘活动 活动操作接口
        /// </summary>
        void ReqOpActiDo(string doData);

        /// <summary>
        /// 请求 1.18登录转盘活动 操作历史
        /// </summary>
        void ReqOpActiDoHistory();

        /// <summary>
        /// 请求 1.18登录转盘活动 领奖
        /// </summary>
        void ReqOpActiReward(string rewardData);

		/// <summary>
		/// Reports whether the activity currently exists.
		/// </summary>
		bool IsActivityExits();

		
	}
}
