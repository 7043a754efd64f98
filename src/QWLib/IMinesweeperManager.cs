using System.Collections.Generic;
using UnityEngine;
using QWData;

namespace QWLib
{
    /// <summary>
    /// Minesweeper activity with red envelope pools.
    /// </summary>
    public interface IMinesweeperManager
    {
        /// <summary>
        /// 请求扫雷活动详情
        /// </summary>
        void ReqOpActiDetial();
        /// <summary>
        /// 请求扫雷活动操作 扫雷
        /// </summary>
        void ReqOpActiDo(string doData);
        /// <summary>
        /// 请求扫雷操作记录
        /// </summary>
        void ReqOpActiDoHistory(string historyData);
        /// <summary>
        /// 请求扫雷宝箱领奖
        /// </summary>
        void ReqOpActiReward();
        /// <summary>
        /// 活动是否开启
        /// </summary>
        bool IsMinesweeperOpen();

        /// <summary>
        /// 获得排序过后的红包池列表
        /// </summary>
        List<RedEnvelopePoolModel> GetFilterRedEnvelope();

        /// <summary>
        /// 自动抢夺红包
        /// </summary>
        void AutoRobRedEnvelope();

        /// <summary>
        /// 下载一个图片可能是红包复用的图片
        /// </summary>
        void SetSprite(string url, Sprite sprite);
        /// <summary>
        /// 抽奖的时候rob时候拿到的
        /// </summary>
        Sprite GetSpriteByUrl(string url);


    }
}
