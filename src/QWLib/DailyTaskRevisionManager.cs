/*
 * Keeps the daily task revision activity's client state in step with server replies. The detail,
 * do and reward handlers parse comma- and pipe-separated strings into the shared
 * DataDailyTaskRevision singleton: active values, draw results, reward ids, and the task and box
 * lists. The Req methods send requests for the same activity id through OpActivityManager. After a
 * detail reply the box maximum is recomputed, and after detail and do replies the red dots are
 * rechecked before an event tells listeners to refresh. A reward reply asks for the details again,
 * and every red dot call here passes false, so these checks only switch dots off.
 */
using UnityEngine;
using QWData;

namespace QWLib
{
    public class DailyTaskRevisionManager : ActivityMgrBase<DailyTaskRevisionManager, IDailyTaskRevisionManager>, IDailyTaskRevisionManager
    {
        #region OpActivityIF Methods

        /// <summary>
        /// 收到活动请求
        /// </summary>
        /// <param name="param"></param>
        protected override void OnRecvOpActiDetail(int nEvent, object param)
        {
            // 对应活动
            uint acti_id = (uint)param;

            // 判定
            if ((0 == (acti_id - DataActivityBase<DataDailyTaskRevision>.Instance.ActivityId)) && (0 != acti_id)) 
            {
                // 获取详情
                OpActivityDetailModel detailModel = DataModule<DataOpActivity>.Instance.OpActivityDetailDic[DataActivityBase<DataDailyTaskRevision>.Instance.opActivityType];

                if (null == detailModel) 
                    return;

                // detial holds two pipe-separated parts: four comma values (total, remaining,
                // draws held, needed) and a comma list of draw results. For example
                // "120,40,2,50|3,7," gives TotalActiveValue 120, RemainingActiveValue 40,
                // NumberOfDraws 2, NeedActiveValue 50 and DrawList [3, 7], with the trailing empty
                // entry skipped.
                string[] detial = detailModel.detial.Split('|');

                string[] extra = detailModel.extra.Split(',');

                // Any other part count leaves the active values and DrawList as they were, while
                // the reward, task and box lists below are still rebuilt.
                if (detial.Length == 2)
                {
                    // 活动状态
                    string[] result = detial[0].Split(',');

                    // 次数
                    string[] num = detial[1].Split(',');

                    if (result.Length == 4)
                    {
                        // 总活跃值
                        DataActivityBase<DataDailyTaskRevision>.Instance.TotalActiveValue = uint.Parse(result[0]);

                        // 剩余活跃值
                        DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue = uint.Parse(result[1]);

                        // 已有次数
                        DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws = uint.Parse(result[2]);

                        // 需要次数
                        DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue = uint.Parse(result[3]);
                    }

                    // DrawList is replaced rather than appended to, so it holds only this reply's
                    // results.
                    DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Clear();

                    for (int j = 0; j < num.Length; j++)
                    {
                        if (string.IsNullOrEmpty(num[j]))
                            continue;

                        DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Add(int.Parse(num[j]));
                    }
                }

                DataActivityBase<DataDailyTaskRevision>.Instance.RewardList.Clear();

                for (int i = 0; i < extra.Length; i++)
                {
                    // extra is a comma list of reward ids, each parsed as uint and kept in reply
                    // order.
                    DataActivityBase<DataDailyTaskRevision>.Instance.RewardList.Add(uint.Parse(extra[i]));
                }

                // Both lists are cleared together and refilled from acti_data, so each entry lands
                // in exactly one of them.
                DataActivityBase<DataDailyTaskRevision>.Instance.TaskList.Clear();

                DataActivityBase<DataDailyTaskRevision>.Instance.BoxList.Clear();

                for (int i = 0; i < detailModel.acti_data.Count; i++)
                {
                    // The second comma field of note picks the kind: 4 marks a box reward, and any
                    // other value a faction task.
                    string[] note = detailModel.acti_data[i].note.Split(',');

                    DailyTaskModel data = new DailyTaskModel();

                    data.SetData(detailModel.acti_data[i]);

                    // 宝箱
                    if (4 == uint.Parse(note[1])) 
                    {
                        DataActivityBase<DataDailyTaskRevision>.Instance.BoxList.Add(data);
                    
                        continue;
                    }

                    // 派系任务
                    DataActivityBase<DataDailyTaskRevision>.Instance.TaskList.Add(data);
                }

                // The box maximum depends on the rebuilt BoxList, so it runs after the loop, and
                // the red dot checks then see the new state before listeners are told.
                SetMaxBoxActivity();

                CheckRedDot();

                EventSystem.SendEvent(Event_DailyTaskRevision.RecvOpActiDetial);
            }
        }

        // 活动请求(state_id: 请求细项ID  data: 缺省"" 参见活动说明)
        protected override void OnRecvOpActiDo(int nEvent, object param)
        {     
            // 活动请求信息
            OpActivityDoModel doModel = (OpActivityDoModel)param;

            // 判定活动对应
            if ((doModel == null ) || (0 != (doModel.acti_id - DataActivityBase<DataDailyTaskRevision>.Instance.ActivityId)))
            {
                // Replies with no model or with an acti_id other than this activity's are ignored.
                return;
            }                        

            // do_result uses the same layout as the detail string, with index 2 the draws held and
            // index 3 the value needed, even though they are assigned in a different order below.
            string[] result = doModel.do_result.Split('|');

            if (result.Length == 2)
            {
                string[] doResult1 = result[0].Split(',');

                string[] doResult2 = result[1].Split(',');            

                // 记录活跃值
                if (doResult1.Length == 4)
                {
                    DataActivityBase<DataDailyTaskRevision>.Instance.TotalActiveValue = uint.Parse(doResult1[0]);

                    DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue = uint.Parse(doResult1[1]);
                    
                    DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue = uint.Parse(doResult1[3]);

                    DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws = uint.Parse(doResult1[2]);
                }

                // 抽奖
                DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Clear();

                for (int i = 0; i < doResult2.Length; i++)
                {
                    if (string.IsNullOrEmpty(doResult2[i]))
                        continue;

                    DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Add(int.Parse(doResult2[i]));
                }
            }

            CheckRedDot();

            // The last DrawList entry is sent as the newest draw result. If the reply lacked the
            // two-part layout, the list kept from earlier is used, and with an empty list no event
            // is sent.
            if (DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count > 0)
            {
                EventSystem.SendEvent(Event_DailyTaskRevision.RecvOpActiDo, DataActivityBase<DataDailyTaskRevision>.Instance.DrawList[DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count - 1]);
            }
        }

        /// <summary>
        /// 收到历史请求
        /// </summary>
        /// <param name="param"></param>
        protected override void OnRecvOpActiDoHistory(int nEvent, object param)
        {

        }

        // 活动结果(state_id: 请求细项ID  data: 缺省"" 参见活动说明)
        protected override void OnRecvOpActiReward(int nEvent, object param)
        {
            OpActivityRewardModel rewardModel = (OpActivityRewardModel)param;

            if ((null == rewardModel) || (0 != (rewardModel.acti_id - DataActivityBase<DataDailyTaskRevision>.Instance.ActivityId)))
                return;

            // A result of 0 means success, and do_idlist then carries a single reward id.
            if (0 == rewardModel.result)
            {
                uint reward = uint.Parse(rewardModel.do_idlist);

                // 获取奖励
                RewardFunc func = (item) =>
                {
                    string msg = string.Empty;

                    // The notice shows only when items were granted, using the amount of
                    // rewardItem in the localized format.
                    if (item.rewardItems.Count > 0)
                    {
                        msg = string.Format(LanguageManager.getValueEx(10520004), item.rewardItem.amount);

                        MessageNotify.Instance.showMessageNotify(msg, null);
                    }
                };

                ManagerBase<RewardManager, IRewardManager>.Instance.getReward(reward, func);
            }            

            // Runs on success and failure alike, requesting the details again so the lists and
            // values follow the server.
            ReqOpActiDetial();
        }

        /// <summary>
        /// 收到公告
        /// </summary>
        /// <param name="param"></param>
        protected override void OnRecvOpActiNotice(int nEvent, object param)
        {

        }
        #endregion

        #region 请求

        /// <summary>
        /// 请求活动详情
        /// </summary>
        public void ReqOpActiDetial()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial(DataActivityBase<DataDailyTaskRevision>.Instance.ActivityId);
        }

        // 活动请求(doData: 由活动说明指出)
        public void ReqOpActiDo(string doData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDo(DataActivityBase<DataDailyTaskRevision>.Instance.ActivityId, doData);
        }

        /// <summary>
        /// 请求活动历史
        /// </summary>
        public void ReqOpActiDoHistory()
        {

        }

        public void ReqOpActiReward(string rewardData)
        {
            // The third argument is always an empty string.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiReward(DataActivityBase<DataDailyTaskRevision>.Instance.ActivityId, rewardData, string.Empty);   
        }

        #endregion

        /// <summary>
        /// 活动是否存在
        /// </summary>
        /// <returns></returns>
        public override bool IsActivityExits()
        {
            // The activity counts as present while its info model is neither null nor destroyed.
            return !DataActivityBase<DataDailyTaskRevision>.Instance.opActivityInfoModel.IsNullOrDestroyed();
        }
        
        /// <summary>
        /// 求出宝箱最大活跃
        /// </summary>
        public void SetMaxBoxActivity()
        {
            // Starts at 0, so with no boxes MaxBoxActivity is 0. Targets 30, 60 and 100 give 100.
            float max = 0f;

            for (int i = 0; i < DataActivityBase<DataDailyTaskRevision>.Instance.BoxList.Count; i++)
            {
                if (DataActivityBase<DataDailyTaskRevision>.Instance.BoxList[i].TargetValue > max)
                    max = DataActivityBase<DataDailyTaskRevision>.Instance.BoxList[i].TargetValue;
            }

            DataActivityBase<DataDailyTaskRevision>.Instance.MaxBoxActivity = max;
        }

        /// <summary>
        /// Only turns the box dot off, and only when no box is in statFinished; it never turns it
        /// on.
        /// </summary>
        public void CheckBoxRedDot()
        {
            // 宝箱奖励红点
            bool noneFinished = true;

            for (int i = 0; i < DataActivityBase<DataDailyTaskRevision>.Instance.BoxList.Count; i++)
            {
                if (DataActivityBase<DataDailyTaskRevision>.Instance.BoxList[i].Statu == TaskStatus.statFinished)
                {
                    noneFinished = false;
                }
            }

            if (noneFinished)
            {
                ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.DailyTask2_Box, false, 0, RedDotGroup.Activity);
            }
        }

        /// <summary>
        /// The turnplate dot is left alone only when draws are held and RemainingActiveValue
        /// reaches NeedActiveValue. For example, 2 draws with 40 remaining and 50 needed turns it
        /// off.
        /// </summary>
        public void CheckTurnplateRedDot()
        {
            // 转盘
            if (DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws != 0)
            {
                if (DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue >= DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue)
                    return;
            }

            ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.DailyTask2_Turnplate, false, 0, RedDotGroup.Activity);
        }

        /// <summary>
        /// Turns the overall DailyTask2 dot off unless the box or turnplate dot is showing; a
        /// missing item counts as not showing.
        /// </summary>
        public void CheckDailyTaskRedDot()
        {
            bool canClick = false;

            RedDotItem box = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.DailyTask2_Box, RedDotGroup.Activity);

            RedDotItem turnplate = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.DailyTask2_Turnplate, RedDotGroup.Activity);

            if (box != null)
            {
                if (box.show)
                {
                    canClick = true;
                }
            }

            if (turnplate != null)
            {
                if (turnplate.show)
                {
                    canClick = true;
                }
            }

            if (!canClick)
            {
                ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.DailyTask2, false, 0, RedDotGroup.Activity);
            }
        }

        /// <summary>
        /// 红点
        /// </summary>
        void CheckRedDot()
        {
            // The order matters: the combined check reads the box and turnplate dots, so they must
            // be updated first.
            CheckBoxRedDot();

            CheckTurnplateRedDot();

            CheckDailyTaskRedDot();
        }
    }
}
