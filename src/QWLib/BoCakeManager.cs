/*
 * Links the generic operation-activity network events to the cake-dice activity. Init registers
 * five handlers, and each one drops payloads whose activity id differs from DataBoCake.ActivityId.
 * Each handler turns the rest into DataBoCake state or small result objects and raises them again
 * as Event_BoCake events. The Req methods go the other way, forwarding requests for the current
 * ActivityId to OpActivityManager, whose replies come back through these handlers. A successful
 * roll with a positive type triggers a history request, and reward replies only update entries
 * already in the history list that the history handler rebuilds.
 */
using System;
using System.Collections.Generic;
using QWData;
using static QWLib.Utility;

namespace QWLib
{
    /// <summary>
    /// 博饼管理.
    /// </summary>
    public class BoCakeManager : MonoManagerBase<BoCakeManager, IBoCakeManager>, IBoCakeManager
    {
        /// <summary>
        /// Init this instance.
        /// </summary>
        public override void Init()
        {
            base.Init();

            Register(Event_OpActivity.RecvOpActiDetial, OnRecvOpActiDetail);
            Register(Event_OpActivity.RecvOpActiDo, OnRecvOpActiDo);
            Register(Event_OpActivity.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
            Register(Event_OpActivity.RecvOpActiNotice, OnRecvOpActiNotice);
            Register(Event_OpActivity.RecvOpActiReward, OnRecvOpActiReward);
        }

        /// <summary>
        /// The unboxing cast throws an InvalidCastException if param is not a boxed uint.
        /// </summary>
        private void OnRecvOpActiDetail(int nEvent, object param)
        {
            uint activityId = (uint)param;

            if (activityId == DataModule<DataBoCake>.Instance.ActivityId)
            {
                // A zero id that matches a zero ActivityId sends nothing.
                if (0 != activityId)
                {
                    OpActivityDetailModel opActivityModel = DataModule<DataOpActivity>.Instance.OpActivityDetailDic[OpActivityType.MoonCake];
                    if (!opActivityModel.IsNullOrDestroyed())
                    {
                        // extra is split on ':' and the second field becomes the ticket, e.g.
                        // "a:3" stores "3"; with no colon the ticket is left unchanged.
                        string[] data = opActivityModel.extra.Split(':');
                        if (data.Length > 1)
                        {
                            DataModule<DataBoCake>.Instance.SetBoCakeTicket(data[1]);
                        }
                        DataModule<DataBoCake>.Instance.SetBeginTime(opActivityModel
                            .begin_time);
                        DataModule<DataBoCake>.Instance.SetEndTime(opActivityModel.end_time);
                        DataModule<DataBoCake>.Instance.opActivityStatusType = opActivityModel.status;
                    }
                    // Sent whenever the id matched and is non-zero, even if the detail model was
                    // null or destroyed and nothing was stored.
                    EventSystem.SendEvent(Event_BoCake.RecvOpActiDetial);
                }
            }
        }

        private void OnRecvOpActiDo(int nEvent, object param)
        {
            // This cast, like those in the other handlers, throws an InvalidCastException if param
            // has another type.
            OpActivityDoModel opActivityDoModel = (OpActivityDoModel)param;

            if (!opActivityDoModel.IsNullOrDestroyed())
            {
                if (opActivityDoModel.acti_id == DataModule<DataBoCake>.Instance.ActivityId)
                {
                    BoCakeResultInfo boCakeResultInfo = new BoCakeResultInfo();
                    boCakeResultInfo.result = opActivityDoModel.result;
                    // Only a zero result is parsed; a non-zero result is forwarded with just
                    // result filled in.
                    if (opActivityDoModel.result == 0)
                    {
                        // do_result is read as five '|'-separated fields: type, ticket, dice,
                        // reward id, receive id, e.g. "3|5|1,4,4,2,6,4|1001|7". Any other field
                        // count leaves everything but result at its default.
                        string[] data = opActivityDoModel.do_result.Split('|');
                        if (data.Length == 5)
                        {
                            // int.Parse throws on a non-numeric field. Types above 6 are clamped,
                            // e.g. 9 becomes 6, while zero or negative values pass unchanged and
                            // skip the history refresh.
                            int type = int.Parse(data[0]);
                            if (type > 6)
                            {
                                type = 6;
                            }
                            if (type > 0)
                            {
                                // Any positive type refreshes the history; the reply is handled by
                                // OnRecvOpActiDoHistory, which rebuilds BoCakeHistoryList.
                                MonoManagerBase<BoCakeManager, IBoCakeManager>.Instance.ReqOpActiDoHistory();
                            }
                            boCakeResultInfo.Type = type.GetEnumValue(BoCakeResult.No0);
                            DataModule<DataBoCake>.Instance.SetBoCakeTicket(data[1]);
                            string[] diceArr = data[2].Split(',');
                            // Dice values are stored only when exactly six are present; any other
                            // count leaves DiceIndex as BoCakeResultInfo created it, while
                            // RewardId and ReceiveId are still parsed.
                            if (diceArr.Length == 6)
                            {
                                for (int i = 0; i < diceArr.Length; i++)
                                {
                                    boCakeResultInfo.DiceIndex.Add(int.Parse(diceArr[i]));
                                }
                                //骰子的摆放位置需要随机
                                boCakeResultInfo.DiceIndex = GlobalTool.RandomSortList(boCakeResultInfo.DiceIndex);
                            }
                            boCakeResultInfo.RewardId = uint.Parse(data[3]);
                            boCakeResultInfo.ReceiveId = int.Parse(data[4]);
                        }
                    }
                    // Sent for every matching reply, successful or not, so listeners receive the
                    // result code either way.
                    EventSystem.SendEvent(Event_BoCake.RecvOpActiDo, boCakeResultInfo);
                }
            }
        }

        private void OnRecvOpActiDoHistory(int nEvent, object param)
        {
            OpActivityDoHistoryModel opActivityDoHistoryModel = (OpActivityDoHistoryModel)param;

            if (!opActivityDoHistoryModel.IsNullOrDestroyed())
            {
                if (opActivityDoHistoryModel.acti_id == DataModule<DataBoCake>.Instance.ActivityId)
                {
                    // The existing list is cleared and refilled in place, so the history is
                    // replaced rather than merged, and other holders of this list see the new
                    // contents.
                    DataModule<DataBoCake>.Instance.BoCakeHistoryList.Clear();
                    for (int i = 0; i < opActivityDoHistoryModel.do_result.Count; i++)
                    {
                        BoCakeHistoryItemModel boCakeHistoryItemModel = new BoCakeHistoryItemModel();
                        boCakeHistoryItemModel.RewardId = opActivityDoHistoryModel.do_result[i].rewardid;
                        boCakeHistoryItemModel.Note= opActivityDoHistoryModel.do_result[i].note;
                        // do_id is cast to int and mapped to BoCakeResult, which gives the Type
                        // that OnRecvOpActiReward later compares against.
                        boCakeHistoryItemModel.Type = ((int)opActivityDoHistoryModel.do_result[i].do_id)
                            .GetEnumValue(BoCakeResult.No0);
                        boCakeHistoryItemModel.DoTime = opActivityDoHistoryModel.do_result[i].do_time;
                        boCakeHistoryItemModel.Status = opActivityDoHistoryModel.do_result[i].status;
                        DataModule<DataBoCake>.Instance.BoCakeHistoryList.Add(boCakeHistoryItemModel);
                    }
                    EventSystem.SendEvent(Event_BoCake.RecvOpActiDoHistory);
                }
            }
        }

        private void OnRecvOpActiNotice(int nEvent, object param)
        {
            OpActivityNoticeModel opActivityNoticeModel = (OpActivityNoticeModel)param;

            if (!opActivityNoticeModel.IsNullOrDestroyed())
            {
                if (opActivityNoticeModel.acti_id == DataModule<DataBoCake>.Instance.ActivityId)
                {
                    // The notice list is shuffled and written back onto the model before sending,
                    // so listeners get it in random order.
                    opActivityNoticeModel.notice_list = GlobalTool.RandomSortList(opActivityNoticeModel.notice_list);
                    EventSystem.SendEvent(Event_BoCake.RecvOpActiNotice, opActivityNoticeModel.notice_list);
                }
            }
        }

        private void OnRecvOpActiReward(int nEvent, object param)
        {
            OpActivityRewardModel opActivityRewardModel = (OpActivityRewardModel)param;

            if (!opActivityRewardModel.IsNullOrDestroyed())
            {
                if (opActivityRewardModel.acti_id == DataModule<DataBoCake>.Instance.ActivityId)
                {
                    if (!opActivityRewardModel.do_idlist.IsNullOrEmpty())
                    {
                        // do_idlist is read as "type|id". For example, "2|15" removes "15" from
                        // every type-2 history item that holds it and adds one to that item's
                        // received count. "2|all" clears all pending ids of type-2 items and sets
                        // their received count to their total. A null, empty or '|'-free string
                        // skips these updates and the red dot check.
                        string[] unReceiveData = opActivityRewardModel.do_idlist.Split('|');
                        if (unReceiveData.Length > 1)
                        {
                            BoCakeResult type = int.Parse(unReceiveData[0])
                                .GetEnumValue(BoCakeResult.No0);
                            string unReceiveId = unReceiveData[1];
                            List<BoCakeHistoryItemModel> diceList = DataModule<DataBoCake>.Instance.BoCakeHistoryList;
                            BoCakeHistoryItemModel boCakeHistoryItemModel;
                            for (int i = 0; i < diceList.Count; i++)
                            {
                                boCakeHistoryItemModel = diceList[i];
                                if (boCakeHistoryItemModel.Type == type)
                                {
                                    if (unReceiveId.Equals("all"))
                                    {
                                        boCakeHistoryItemModel.unReceiveDoIdList.Clear();
                                        boCakeHistoryItemModel.SetReceiveRewardCount(boCakeHistoryItemModel.totalRewardCount);
                                    }
                                    else
                                    {
                                        if (boCakeHistoryItemModel.unReceiveDoIdList.Contains(unReceiveId))
                                        {
                                            boCakeHistoryItemModel.unReceiveDoIdList.Remove(unReceiveId);
                                            boCakeHistoryItemModel.SetReceiveRewardCount(boCakeHistoryItemModel.receiveRewardCount + 1);
                                        }
                                    }
                                }
                            }
                            // After the update, the red dot is hidden only when no history item
                            // has a pending id left and the dot is currently shown.
                            bool isFind = false;
                            for (int i = 0; i < diceList.Count; i++)
                            {
                                boCakeHistoryItemModel = diceList[i];
                                if (boCakeHistoryItemModel.unReceiveDoIdList.Count > 0)
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                            if (!isFind)
                            {
                                RedDotItem redDotItem = ManagerBase<RedDotManager, IRedDotManager>.Instance
                                    .GetDataItem(RedDotType.BoCakeActivity, RedDotGroup.Activity);
                                if (redDotItem != null)
                                {
                                    if (redDotItem.show)
                                    {
                                        ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.BoCakeActivity, false,
                                            0, RedDotGroup.Activity);
                                    }
                                }
                            }
                        }
                    }
                    // The result code is sent for every matching reply, whether or not any ids
                    // were parsed.
                    EventSystem.SendEvent(Event_BoCake.RecvOpActiReward, (int) opActivityRewardModel.result);
                }
            }
        }

        /// <summary>
        /// 请求中秋节详细信息
        /// </summary>
        public void ReqOpActiDetial()
        {
            // Each request method except ReqOpActiReward sends DataBoCake.ActivityId through
            // OpActivityManager, and the replies come back through the handlers registered in
            // Init.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial(DataModule<DataBoCake>.Instance.ActivityId);
        }

        /// <summary>
        /// 请求领取中秋活动博饼点数奖励
        /// </summary>
        public void ReqOpActiDo()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager> .Instance.ReqOpActiDo(DataModule<DataBoCake>.Instance.ActivityId, string.Empty);
        }

        /// <summary>
        /// 请求领取中秋活动历史记录
        /// </summary>
        public void ReqOpActiDoHistory()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDoHistory(DataModule<DataBoCake>.Instance.ActivityId, string.Empty);
        }

        /// <summary>
        /// 请求领取中秋活动广播记录
        /// </summary>
        public void ReqOpActiNotice()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiNotice(DataModule<DataBoCake>.Instance.ActivityId);
        }

        /// <summary>
        /// 请求领取中秋奖励
        /// </summary>
        public void ReqOpActiReward(uint id, string doIdList, string rewardData)
        {
            // Unlike the other requests, the activity id and both strings come from the caller and
            // are passed through unchanged.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiReward(id, doIdList, rewardData);
        }

        /// <summary>
        /// 获取博饼活动是否开启
        /// </summary>
        public bool IsBoCakeOpen()
        {
            // Open means only that opActivityInfoModel is neither null nor destroyed; the begin
            // and end times are not checked here.
            if (DataModule<DataBoCake>.Instance.opActivityInfoModel.IsNullOrDestroyed())
            {
                return false;
            }
            return true;
        }
    }
}
