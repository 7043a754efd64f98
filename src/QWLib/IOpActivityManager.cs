using UnityEngine;

namespace QWLib
{
    /// <summary>
    /// Generic operation activity requests; id picks the activity.
    /// </summary>
    public interface IOpActivityManager
    {
        /// <summary>
        /// 请求 OpActi活动详情
        /// </summary>
        void ReqOpActiDetial(uint id);
        /// <summary>
        /// 请求 OpActi活动通告
        /// </summary>
        void ReqOpActiNotice(uint id);
        /// <summary>
        /// 请求 OpActi活动操作接口
        /// </summary>
        void ReqOpActiDo(uint id, string doData);
        /// <summary>
        /// 请求 OpActi操作历史
        /// </summary>
        void ReqOpActiDoHistory(uint id, string historyData = ""); 
        /// <summary>
        /// 请求 OpActi活动领奖
        /// </summary>
        void ReqOpActiReward(uint id, string doIdList, string rewardData);
    }
}
