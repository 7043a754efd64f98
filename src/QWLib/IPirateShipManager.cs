using UnityEngine;

namespace QWLib
{
	public interface IPirateShipManager
	{
        /// <summary>
        /// 请求 1.10世界之约 活动详情接口
        /// </summary>
        void ReqOpActiDetial();

        /// <summary>
        /// 请求 1.10世界之约 活动操作接口
        /// </summary>
        void ReqOpActiDo(string doData);

        /// <summary>
        /// 请求 1.10世界之约 操作历史
        /// </summary>
        void ReqOpActiDoHistory();

        /// <summary>
        /// 请求 1.10世界之约 领奖
        /// </summary>
        void ReqOpActiReward(string rewardData);

		/// <summary>
		/// Reports whether the activity exists.
		/// </summary>
		bool IsActivityExits();

        /// <summary>
        /// 添加鱼的数据
        /// </summary>
		void AddDeadFish(uint fishId, Vector3 pos);

		/// <summary>
		/// Syncs a card gained from a fish by another player, identified by uin.
		/// </summary>
		void AsyncOtherGetCardFish (uint uin, uint cardType, uint cardNum, uint fishId);
	}
}
