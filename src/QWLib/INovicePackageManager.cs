using UnityEngine;
using FishStructs;
using QWData;

namespace QWLib
{
    /// <summary>
    /// 新手礼包管理
    /// </summary>
    public interface INovicePackageManager
    {
        #region 新手礼包
        /// <summary>
        /// 发送识别是否是新用户消息
        /// </summary>
        void SendNewUserGiftReq();
        /// <summary>
        /// 判断是不是新用户
        /// 新手：显示新手礼包
        /// </summary>
        void OnRecvNewUserGiftInfo(bool isNewUser);

        /// <summary>
        /// Shows the novice reward.
        /// </summary>
        void ShowNoviceReward();

        #endregion


    }
}
