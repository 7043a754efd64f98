/*
 * Thin request facade: each method takes a fresh request message from ReqMsgBase and passes its
 * arguments to that message's Req. Nothing is returned to the caller.
 */
using QWPacket;
using UnityEngine;

namespace QWLib
{
    public class OpActivityManager : MonoManagerBase<OpActivityManager, IOpActivityManager>, IOpActivityManager
    {
        public OpActivityManager()
        { }
        #region 活动列表接口

        ///协议名称:获取活动详情协议
        public void ReqOpActiDetial(uint id)
        {
            ReqMsgBase.GetNewItem<ReqOpActiDetial>().Req(id);
        }

        ///协议名称:公示信息协议
        public void ReqOpActiNotice(uint id)
        {
            ReqMsgBase.GetNewItem<ReqOpActiNotice>().Req(id);
        }

        ///协议名称:提交活动协议
        public void ReqOpActiDo(uint id, string doData)
        {
            ReqMsgBase.GetNewItem<ReqOpActiDo>().Req(id, doData);
        }

        ///协议名称:领取记录协议
        public void ReqOpActiDoHistory(uint id, string history_data = "")
        {
            ReqMsgBase.GetNewItem<ReqOpActiDoHistory>().Req(id, history_data);
        }

        /// <summary>
        /// The id list travels as one string; the reward response model carries a do_idlist string
        /// as well.
        /// </summary>
        public void ReqOpActiReward(uint id, string doIdList, string rewardData)
        {
            ReqMsgBase.GetNewItem<ReqOpActiReward>().Req(id, doIdList, rewardData);
        }
        #endregion
    }
}
