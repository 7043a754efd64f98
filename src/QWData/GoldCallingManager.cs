/*
 * Handles server messages for a gold-calling card activity and stores their contents in the
 * DataGoldCalling singleton. The detail handler parses comma-separated reward ids from the
 * activity's extra field and a "best count,lucky card count" pair from its detial field. It marks
 * the first BestQualityNum rewards as best, then raises RecvOpActiDetial. The draw handler parses
 * a "lucky|type|ids" result into DoResult and IsBest and raises RecvOpActiDo, or shows a message
 * with the failure code. Requests go through OpActivityManager with the stored ActivityId, and the
 * history, reward and notice handlers are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = System.Diagnostics.Debug;
using QWLib;
using QWData;

namespace QWData
{
    public class ResultModel
    {
        public uint DoType { get; set; } //竞猜卡类型
        /// <summary>
        /// Cleared and refilled by each successful draw, in the order the server lists the values.
        /// </summary>
        public List<uint> DoRewardList = new List<uint>();//获得的奖励Id
    }

    /// <summary>
    /// 金猜卡奖励数据
    /// </summary>
    public class GoldCallingRewardModel
    {
        public uint RewardId;//奖励Id
        public bool IsBest;//是否最佳
    }
}

namespace QWLib
{
    /// <summary>
    /// 金猜卡管理类
    /// </summary>
    public class GoldCallingManager : ActivityMgrBase<GoldCallingManager, IGoldCallingManager>, IGoldCallingManager
    {
        public GoldCallingManager():base()
        {
        }

        #region 接口处理
        /// <summary>
        /// 竞猜卡接收活动详情
        /// </summary>
        protected override void OnRecvOpActiDetail(int nEvent, System.Object param)
        {
            // Unboxing to uint needs param to hold a boxed uint; any other boxed type throws
            // InvalidCastException.
            var acti_id = (uint)param;
            // Details for other activities are ignored. An id of 0 is ignored even when the stored
            // ActivityId is also 0.
            if (QWData.DataActivityBase<DataGoldCalling>.Instance.ActivityId != acti_id)
                return;
            if (acti_id == 0)
                return;
            var model = DataModule<DataOpActivity>.Instance.OpActivityDetailDic[QWData.DataActivityBase<DataGoldCalling>.Instance.opActivityType];
            if (model.IsNullOrDestroyed())
            {
                // The event is still raised without a detail model, so listeners run against the
                // data left from earlier.
                EventSystem.SendEvent((Enum)Event_GoldCalling.RecvOpActiDetial);
                return;
            }
            var extra = model.extra.Split(',');
            var extraBest = model.detial.Split(',');
            // Detial "3,10" sets BestQualityNum to 3 and LuckyCardNum to 10. Any other field count
            // leaves both unchanged. A non-numeric field makes uint.Parse throw.
            if (extraBest.Length == 2)
            {
                QWData.DataActivityBase<DataGoldCalling>.Instance.BestQualityNum = uint.Parse(extraBest[0]);
                QWData.DataActivityBase<DataGoldCalling>.Instance.LuckyCardNum = uint.Parse(extraBest[1]);
            }
            // The list is rebuilt rather than appended to. For example, extra "101,102,103" gives
            // three entries in that order.
            QWData.DataActivityBase<DataGoldCalling>.Instance.RewardList.Clear();
            for (int i = 0; i < extra.Length; i++)
            {
                var data = new GoldCallingRewardModel();
                data.RewardId = uint.Parse(extra[i]);
                QWData.DataActivityBase<DataGoldCalling>.Instance.RewardList.Add(data);
            }
            // With BestQualityNum 3, entries 0 to 2 are best and the rest are not, so best rewards
            // must come first in extra.
            for (int i = 0; i < QWData.DataActivityBase<DataGoldCalling>.Instance.RewardList.Count; i++)
            {
                if (i < QWData.DataActivityBase<DataGoldCalling>.Instance.BestQualityNum)
                    QWData.DataActivityBase<DataGoldCalling>.Instance.RewardList[i].IsBest = true;
                else
                    QWData.DataActivityBase<DataGoldCalling>.Instance.RewardList[i].IsBest = false;
            }

            EventSystem.SendEvent((Enum)Event_GoldCalling.RecvOpActiDetial);
        }

        /// <summary>
        /// 金猜卡接收活动抽奖
        /// </summary>
        protected override void OnRecvOpActiDo(int nEvent, System.Object param)
        {
            var model = (OpActivityDoModel)param;
            if (model.IsNullOrDestroyed()) return;
            if (model.acti_id != QWData.DataActivityBase<DataGoldCalling>.Instance.ActivityId)
                return;

            // A result of 0 is success, and any other value is reported to the player as a failure
            // code.
            if (model.result == 0)
            {
                string[] extra = model.do_result.Split('|');
                QWDebug.Info(model.do_result);
                // "7|1|0,5" sets LuckyCardNum to 7, DoType to 1 and DoRewardList to [0,5]. Any
                // other part count updates nothing and raises no event.
                if (extra.Length == 3)
                {
                    // Reset first so a best flag from an earlier draw does not carry over.
                    QWData.DataActivityBase<DataGoldCalling>.Instance.IsBest = false;
                    QWData.DataActivityBase<DataGoldCalling>.Instance.LuckyCardNum = uint.Parse(extra[0]);
                    var model_doType = extra[1];
                    string[] itemType = extra[2].Split(',');
                    QWData.DataActivityBase<DataGoldCalling>.Instance.DoResult.DoType = uint.Parse(model_doType);
                    QWData.DataActivityBase<DataGoldCalling>.Instance.DoResult.DoRewardList.Clear();
                    for (int i = 0; i < itemType.Length; i++)
                    {
                        QWData.DataActivityBase<DataGoldCalling>.Instance.DoResult.DoRewardList.Add(uint.Parse(itemType[i]));
                        // Each value is compared with BestQualityNum the same way list positions
                        // are in the detail handler. With BestQualityNum 3, the value 0 sets
                        // IsBest and 5 does not.
                        if (uint.Parse(itemType[i]) < QWData.DataActivityBase<DataGoldCalling>.Instance.BestQualityNum)
                            QWData.DataActivityBase<DataGoldCalling>.Instance.IsBest = true;
                    }
                    EventSystem.SendEvent((Enum)Event_GoldCalling.RecvOpActiDo);
                }
            }
            else
            {
                // Shows localized text 1026 followed by the numeric code. No event is raised and
                // stored draw data stays as it was.
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(1026) + model.result);
            }
        }

        protected override void OnRecvOpActiDoHistory(int nEvent, System.Object param)
        {

        }

        protected override void OnRecvOpActiReward(int nEvent, System.Object param)
        {

        }

        /// <summary>
        /// 金猜卡接收活动公告
        /// </summary>
        protected override void OnRecvOpActiNotice(int nEvent, System.Object param)
        {
        }
        #endregion

        #region 协议发送
        public void ReqOpActiDetial()
        {
            // Uses whatever ActivityId is stored, so it must be set before this call.
            OpActivityManager.Instance.ReqOpActiDetial(DataActivityBase<DataGoldCalling>.Instance.ActivityId);
        }

        public void ReqOpActiDo(string doData)
        {
            // Passes doData through unchanged, together with the stored ActivityId.
            OpActivityManager.Instance.ReqOpActiDo(DataActivityBase<DataGoldCalling>.Instance.ActivityId, doData);
        }

        public void ReqOpActiDoHistory()
        {

        }

        public void ReqOpActiReward(string rewardData)
        {
        }
        #endregion
        /// <summary>
        /// 活动数据是不是存在
        /// </summary>
        /// <returns></returns>
        public override bool IsActivityExits()
        {
            // Existence depends only on opActivityInfoModel, not on whether details or rewards
            // have been received.
            if (DataActivityBase<DataGoldCalling>.Instance.opActivityInfoModel.IsNullOrDestroyed())
                return false;

            return true;
        }

    }
}
