/*
 * Keeps the prize pool war activity's client data and red dots in step with server responses. Init
 * registers five handlers on operational-activity events. Each handler drops responses whose
 * activity id differs from the stored ActivityId, then parses '|', ',' and ':' delimited strings
 * into fields and lists of the shared DataPrizePoolWar singleton. Most handlers then raise a
 * matching Event_PrizePoolWar event, so views refresh only after the data is in place. The Req
 * methods forward requests through OpActivityManager with the stored ActivityId. A reward response
 * clears one child red dot, then CheckToggleRedDot and CheckRedDot clear parent dots once none of
 * their children is shown.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using QWData;

namespace QWLib
{
    public class PrizePoolWarManager : MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>, IPrizePoolWarManager
    {
        /// <summary>
        /// base.Init runs before the handlers are registered, so registration happens on an
        /// initialised base manager.
        /// </summary>
        public override void Init()
        {
            base.Init();
            /* 运营活动相关协议 */
            Register(Event_OpActivity.RecvOpActiReward, OnRecvOpActiReward);
            Register(Event_OpActivity.RecvOpActiNotice, OnRecvOpActiNotice);
            Register(Event_OpActivity.RecvOpActiDetial, OnRecvOpActiDetail);
            Register(Event_OpActivity.RecvOpActiDo, OnRecvOpActiDo);
            Register(Event_OpActivity.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
        }

        /// <summary>
        /// 奖池战-运营详情通知
        /// proto协议: OpActiDetialRes
        /// </summary>
        private void OnRecvOpActiDetail(int nEvent, object param)
        {
            // The param is unboxed straight to uint, so a boxed value of any other type throws
            // InvalidCastException here.
            var actiId = (uint)param;
            // The id comparison runs first, so an id of 0 gets past it only when ActivityId is
            // also 0, and the next check then drops it.
            if (actiId != DataModule<DataPrizePoolWar>.Instance.ActivityId)
            {
                return;
            }

            if (0 == actiId)
            {
                return;
            }
            
            // The detail record is looked up by the stored opActivityType, not by the activity id,
            // so the dictionary must already hold an entry for the current type.
            var opActivity = DataModule<DataOpActivity>.Instance.OpActivityDetailDic[DataModule<DataPrizePoolWar>.Instance.opActivityType];
            if (opActivity.IsNullOrDestroyed())
            {
                return;
            }
            // detial holds buttons, rewards and times in parts 0 to 2. extra holds period, pool,
            // prize number, own numbers and chests in parts 0 to 4.
            var dataArr = opActivity.detial.Split('|');
            var extra = opActivity.extra.Split('|');

            // All four lists are cleared before parsing, so a refresh replaces them instead of
            // appending. They stay cleared even if detial or extra turns out too short.
            DataModule<DataPrizePoolWar>.Instance.ButtonsList.Clear();
            DataModule<DataPrizePoolWar>.Instance.RewardsList.Clear();
            DataModule<DataPrizePoolWar>.Instance.MyNumbers.Clear();
            DataModule<DataPrizePoolWar>.Instance.BattleChests.Clear();

            // The button, reward and time parsing runs only when detial splits into at least four
            // parts. Otherwise those lists stay empty and the times keep their old values.
            if (dataArr.Length >= 4)
            {
                var panelButtonDataArr = dataArr[0].Split(',');
                ButtonItemModel button;
                
                for (var i = 0; i < panelButtonDataArr.Length; i++)
                {
                    // Empty entries, such as the one after a trailing comma in "a,b,", are skipped
                    // rather than turned into blank models.
                    if (panelButtonDataArr[i].IsNullOrEmpty())
                    {
                        continue;
                    }
                    button = new ButtonItemModel();
                    button.SetButtonStatus(panelButtonDataArr[i]);
                    DataModule<DataPrizePoolWar>.Instance.ButtonsList.Add(button);
                }

                var rewardDataArr = dataArr[1].Split(',');
                RewardsItemModel reward;
                for (var i = 0; i < rewardDataArr.Length; i++)
                {
                    if (rewardDataArr[i].IsNullOrEmpty())
                    {
                        continue;
                    }
                    reward = new RewardsItemModel();
                    reward.SetRewardsItem(rewardDataArr[i]);
                    DataModule<DataPrizePoolWar>.Instance.RewardsList.Add(reward);
                }

                var restTimeArr = dataArr[2].Split(',');
                // Times need at least two comma parts, and a third part is optional. Each value is
                // integer-divided by 1000: "5500,9999" sets NextBeginTime 5 and StopTime 9 and
                // leaves LotteryTime unchanged.
                if (restTimeArr.Length > 1)
                {
                    if (!restTimeArr[0].IsNullOrEmpty())
                    {
                        DataModule<DataPrizePoolWar>.Instance.NextBeginTime = (long.Parse(restTimeArr[0]) / 1000);
                    }
                    if (!restTimeArr[1].IsNullOrEmpty())
                    {
                        DataModule<DataPrizePoolWar>.Instance.StopTime = (long.Parse(restTimeArr[1]) / 1000);
                    }

                    if (restTimeArr.Length > 2 && !restTimeArr[2].IsNullOrEmpty())
                    {
                        DataModule<DataPrizePoolWar>.Instance.LotteryTime = (long.Parse(restTimeArr[2]) / 1000);
                    }
                }
            }

            // With fewer than five extra parts the method returns before sending RecvOpActiDetial.
            // The lists and time fields have already been changed by then.
            if (extra.Length < 5)
            {
                return;
            }

            // Empty fields keep the previous value, while a non-numeric field makes uint.Parse
            // throw.
            if (!extra[0].IsNullOrEmpty())
            {
                DataModule<DataPrizePoolWar>.Instance.CurrentPeriod = uint.Parse(extra[0]);
            }

            if (!extra[1].IsNullOrEmpty())
            {
                DataModule<DataPrizePoolWar>.Instance.CurrentPool = uint.Parse(extra[1]);
            }
            
            if (!extra[2].IsNullOrEmpty())
            {
                DataModule<DataPrizePoolWar>.Instance.PrizeNumber = uint.Parse(extra[2]);
            }
            
            var myNumberDataArr = extra[3].Split(',');
            MyNumberModel myNumber;
            for (var i = 0; i < myNumberDataArr.Length; i++)
            {
                if (myNumberDataArr[i].IsNullOrEmpty())
                {
                    continue;
                }
                myNumber = new MyNumberModel();
                myNumber.Number = uint.Parse(myNumberDataArr[i]);
                // Only the entry at the final array index is flagged new. In "12,34," the final
                // element is empty and skipped, so no number is flagged.
                if (i != myNumberDataArr.Length - 1)
                {
                    myNumber.IsNew = false;
                }
                else
                {
                    myNumber.IsNew = true;
                }

                DataModule<DataPrizePoolWar>.Instance.MyNumbers.Add(myNumber);
            }
            
            var battleChestsDataArr = extra[4].Split(',');
            BattleChestItemModel battleChest;
            for (var i = 0; i < battleChestsDataArr.Length; i++)
            {
                if (battleChestsDataArr[i].IsNullOrEmpty())
                {
                    continue;
                }
                battleChest = new BattleChestItemModel();
                // index is the 1-based position in the split array and counts skipped empty
                // entries, so "a,,b" yields chests with indexes 1 and 3.
                battleChest.index = i + 1;
                battleChest.SetBattleChest(battleChestsDataArr[i]);
                DataModule<DataPrizePoolWar>.Instance.BattleChests.Add(battleChest);
            }
            
            // Sent only after every list and field above has been filled.
            EventSystem.SendEvent(Event_PrizePoolWar.RecvOpActiDetial);
        }

        /// <summary>
        /// 奖池战-运营操作通知
        /// proto协议: OpActiDoRes
        /// </summary>
        private void OnRecvOpActiDo(int nEvent, object param)
        {
            var tempModel = (OpActivityDoModel)param;
            if (tempModel.acti_id != DataModule<DataPrizePoolWar>.Instance.ActivityId)
            {
                return;
            }

            if (tempModel.acti_id == 0)
            {
                return;
            }

            // do_result has the form "pool|n1,n2,..."; fewer than two parts means nothing is
            // updated and no event is sent.
            var dataArr = tempModel.do_result.Split('|');
            if (dataArr.Length < 2)
            {
                return;
            }

            // The pool total is overwritten, not added to, and a non-numeric first part throws.
            DataModule<DataPrizePoolWar>.Instance.CurrentPool = uint.Parse(dataArr[0]);

            if (!dataArr[1].IsNullOrDestroyed())
            {
                var result = dataArr[1].Split(',');

                // The previous newest number is unflagged before the new batch is appended, so at
                // most one number is new afterwards. Example: [7 new] with "500|8,9" gives pool
                // 500 and list 7, 8, 9 with 9 new.
                if (DataModule<DataPrizePoolWar>.Instance.MyNumbers.Count > 0)
                {
                    DataModule<DataPrizePoolWar>.Instance.MyNumbers[DataModule<DataPrizePoolWar>.Instance.MyNumbers.Count - 1].IsNew = false;
                }

                for (var i = 0; i < result.Length; i++)
                {
                    if (result[i].IsNullOrEmpty())
                    {
                        continue;
                    }
                    var newNumber = new MyNumberModel();
                    newNumber.Number = uint.Parse(result[i]);
                    if (i == result.Length - 1)
                    {
                        newNumber.IsNew = true;
                    }
                    else
                    {
                        newNumber.IsNew = false;
                    }
                    DataModule<DataPrizePoolWar>.Instance.MyNumbers.Add(newNumber);
                }
            }

            EventSystem.SendEvent(Event_PrizePoolWar.RecvOpActiDo);
        }

        /// <summary>
        /// 奖池战-运营操作历史通知
        /// proto协议: OpActiDoHistoryRes
        /// </summary>
        private void OnRecvOpActiDoHistory(int nEvent, object param)
        {
            var tempModel = (OpActivityDoHistoryModel)param;
            // Unlike the other handlers, this one checks for a null model instead of a zero
            // activity id.
            if (tempModel.IsNullOrDestroyed())
            {
                return;
            }

            if (tempModel.acti_id != DataModule<DataPrizePoolWar>.Instance.ActivityId)
            {
                return;
            }
            
            // Both lists are rebuilt from scratch. UnreceiveList always ends up as a subset of
            // HistoryList, in the same order.
            DataModule<DataPrizePoolWar>.Instance.HistoryList.Clear();
            DataModule<DataPrizePoolWar>.Instance.UnreceiveList.Clear();
            
            HistoryListItemModel history;
            for (var i = 0; i < tempModel.do_result.Count; i++)
            {
                // Each note is "period|winType|prize|reward1|reward2|flag", and notes with fewer
                // than six parts are skipped.
                var resultArr = tempModel.do_result[i].note.Split('|');
                history = new HistoryListItemModel();
                if (resultArr.Length < 6)
                {
                    continue;
                }
                history.CurrentPeriod = uint.Parse(resultArr[0]);
                // The integer is converted through EnumTool, with WinningType.Unknow given as the
                // default.
                history.PlayerWinningType = Utility.EnumTool.GetEnumValue(int.Parse(resultArr[1]), WinningType.Unknow);
                history.PrizeNumber = uint.Parse(resultArr[2]);
                history.Reward1 = uint.Parse(resultArr[3]);
                history.Reward2 = uint.Parse(resultArr[4]);
                // Available is true only when the flag parses to exactly 1. Every other value
                // routes the entry into UnreceiveList as well.
                history.Available = uint.Parse(resultArr[5]) == 1;
                DataModule<DataPrizePoolWar>.Instance.HistoryList.Add(history);
                if (!history.Available)
                {
                    DataModule<DataPrizePoolWar>.Instance.UnreceiveList.Add(history);
                }
            }

            EventSystem.SendEvent(Event_PrizePoolWar.RecvOpActiDoHistory);
        }

        /// <summary>
        /// 奖池战-运营领取通知
        /// proto协议: OpActiReward
        /// </summary>
        private void OnRecvOpActiReward(int nEvent, object param)
        {
            var tempModel = (OpActivityRewardModel)param;
            if (tempModel.acti_id != DataModule<DataPrizePoolWar>.Instance.ActivityId)
            {
                return;
            }

            if (tempModel.acti_id == 0)
            {
                return;
            }
            
            // do_idlist has the form "type|coin|diamond|lottery|awards". With fewer than five
            // parts the stored reward keeps its old values, but the event and red-dot updates
            // below still run.
            var dataArr = tempModel.do_idlist.Split('|');
            if (dataArr.Length >= 5)
            {
                DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.Type = Utility.EnumTool.GetEnumValue(int.Parse(dataArr[0]), RewardType.Unknow);
                DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.CoinNumber = uint.Parse(dataArr[1]);
                DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.DiamondNumber = uint.Parse(dataArr[2]);
                DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.LotteryNumber = uint.Parse(dataArr[3]);

                DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.OtherRewardList.Clear();

                PrizePoolWarOtherRewardModel other;

                // Indices 1 to 3 are parsed a second time as reward entries with RewardId 0, and
                // zero amounts are dropped. Example: "2|100|0|3|5:2" gives (0,100), (0,3) and
                // (5,2).
                for (var i = 1; i < 4; i++)
                {
                    other = new PrizePoolWarOtherRewardModel();
                    other.RewardId = 0;
                    other.Number = uint.Parse(dataArr[i]);
                    if (other.Number > 0)
                    {
                        DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.OtherRewardList.Add(other);
                    }
                }

                // Award pairs have the form "id:count". A pair without a colon, including an empty
                // string, is skipped.
                var awardsArr = dataArr[4].Split(',');

                for (var i = 0; i < awardsArr.Length; i++)
                {
                    var awardArr = awardsArr[i].Split(':');
                    if (awardArr.Length < 2)
                    {
                        continue;
                    }
                    other = new PrizePoolWarOtherRewardModel();
                    other.RewardId = uint.Parse(awardArr[0]);
                    other.Number = uint.Parse(awardArr[1]);
                    DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.OtherRewardList.Add(other);
                }
            }

            // The reward type travels with the event so listeners can tell a box claim from a win
            // claim.
            EventSystem.SendEvent(Event_PrizePoolWar.RecvOpActiReward, DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.Type);
            
            // 刷新按钮红点
            if (DataModule<DataPrizePoolWar>.Instance.PrizePoolWarReward.Type == RewardType.GetRewardBox)
            {
                // A box claim clears the box dot of the current tier, primary for
                // PrizePoolWarLower and advanced otherwise.
                if (DataModule<DataPrizePoolWar>.Instance.opActivityType == OpActivityType.PrizePoolWarLower)
                {
                    ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarPrimaryBox, false, 0, RedDotGroup.Activity);
                }
                else
                {
                    ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarAdvancedBox, false, 0, RedDotGroup.Activity);
                }
            }
            else
            {
                // Any other reward type clears the win dot of the current tier instead.
                if (DataModule<DataPrizePoolWar>.Instance.opActivityType == OpActivityType.PrizePoolWarLower)
                {
                    ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarPrimaryWin, false, 0, RedDotGroup.Activity);
                }
                else
                {
                    ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarAdvancedWin, false, 0, RedDotGroup.Activity);
                }
            }
            
            // Runs after the child dot is cleared, so the parent checks see its new state.
            CheckToggleRedDot();
        }

        /// <summary>
        /// 奖池战-运营广播通知
        /// proto协议: OpActiNoticeRes
        /// </summary>
        private void OnRecvOpActiNotice(int nEvent, object param)
        {
            var tempModel = (OpActivityNoticeModel)param;
            if (tempModel.acti_id != DataModule<DataPrizePoolWar>.Instance.ActivityId)
            {
                return;
            }
            
            if (tempModel.acti_id == 0)
            {
                return;
            }

            // The winning list is replaced on every broadcast, not merged.
            DataModule<DataPrizePoolWar>.Instance.WinningList.Clear();

            var tempList = tempModel.notice_list;

            WinningListItemModel winning;
            for (var i = 0; i < tempList.Count; i++)
            {
                // Each notice needs nine '|' fields and shorter ones are skipped. HeadPic keeps
                // its raw string, and every other field is parsed as a number.
                var noticeArr = tempList[i].Split('|');
                if (noticeArr.Length < 9)
                {
                    continue;
                }
                winning = new WinningListItemModel();
                winning.CurrentPeriod = uint.Parse(noticeArr[0]);
                winning.PlayerWinningType = Utility.EnumTool.GetEnumValue(int.Parse(noticeArr[1]), WinningType.Unknow);
                winning.Uin = uint.Parse(noticeArr[2]);
                winning.Vip = uint.Parse(noticeArr[3]);
                winning.HeadPic = noticeArr[4];
                winning.Times = uint.Parse(noticeArr[5]);
                winning.PrizeNumber = uint.Parse(noticeArr[6]);
                winning.Reward1 = uint.Parse(noticeArr[7]);
                winning.Reward2 = uint.Parse(noticeArr[8]);
                DataModule<DataPrizePoolWar>.Instance.WinningList.Add(winning);
            }
            
            EventSystem.SendEvent(Event_PrizePoolWar.RecvOpActiNotice);
        }

        /// <summary>
        /// 奖池战-运营详情请求
        /// proto协议: OpActiDetialReq
        /// </summary>
        public void ReqOpActiDetial()
        {
            // The response arrives asynchronously through OnRecvOpActiDetail, which is gated on
            // this same ActivityId.
            OpActivityManager.Instance.ReqOpActiDetial(DataModule<DataPrizePoolWar>.Instance.ActivityId);
        }

        /// <summary>
        /// 奖池战-运营操作请求
        /// proto协议: OpActiDoReq
        /// </summary>
        public void ReqOpActiDo(string doData)
        {
        }

        /// <summary>
        /// 奖池战-运营操作历史请求
        /// proto协议: OpActiDoHistoryReq
        /// </summary>
        public void ReqOpActiDoHistory()
        {
            // Sends an empty string as the second argument; the result comes back through
            // OnRecvOpActiDoHistory.
            OpActivityManager.Instance.ReqOpActiDoHistory(DataModule<DataPrizePoolWar>.Instance.ActivityId, string.Empty);
        }

        /// <summary>
        /// 奖池战-运营领取请求
        /// proto协议: OpActiRewardReq
        /// </summary>
        public void ReqOpActiReward(RewardType doIdList, string rewardData = "")
        {
            // The enum is sent as its integer text, so a member with value 2 is sent as "2".
            OpActivityManager.Instance.ReqOpActiReward(DataModule<DataPrizePoolWar>.Instance.ActivityId, ((int)doIdList).ToString(), rewardData);
        }

        /// <summary>
        /// 奖池战-运营广播请求
        /// proto协议: OpActiNoticeReq
        /// </summary>
        public void ReqOpActiNotice()
        {
            OpActivityManager.Instance.ReqOpActiNotice(DataModule<DataPrizePoolWar>.Instance.ActivityId);
        }

        /// <summary>
        /// 判断初级/中级奖池面板是否开启
        /// </summary>
        public bool IsPrizePoolWarOpen()
        {
            // Open means only that an activity info model is present. Times and period are not
            // checked.
            if (DataModule<DataPrizePoolWar>.Instance.opActivityInfoModel.IsNullOrDestroyed())
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 检查菜单按钮显示状态
        /// </summary>
        public void CheckToggleRedDot()
        {
            // isShow is shared by both tier blocks. For PrizePoolWarHigher the first block is
            // skipped, so isShow is still false when the advanced children are checked.
            var isShow = false;
            // A missing red-dot item counts as not shown.
            var redDotItemPrimaryWin = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.JackpotWarPrimaryWin, RedDotGroup.Activity);
            var redDotItemPrimaryBox = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.JackpotWarPrimaryBox, RedDotGroup.Activity);
            var redDotItemAdvanceWin = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.JackpotWarAdvancedWin, RedDotGroup.Activity);
            var redDotItemAdvanceBox = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.JackpotWarAdvancedBox, RedDotGroup.Activity);

            if (DataModule<DataPrizePoolWar>.Instance.opActivityType == OpActivityType.PrizePoolWarLower)
            {
                if (redDotItemPrimaryWin != null && redDotItemPrimaryWin.show)
                {
                    isShow = true;
                }
                
                if (redDotItemPrimaryBox != null && redDotItemPrimaryBox.show)
                {
                    isShow = true;
                }
                
                // The primary parent dot is only ever cleared here, never set, and only when
                // neither primary child is shown.
                if (!isShow)
                {
                    ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarPrimary, false, 0, RedDotGroup.Activity);
                }
            }
            
            // Every type other than PrizePoolWarHigher, including PrizePoolWarLower, goes straight
            // to the main-button check.
            if (DataModule<DataPrizePoolWar>.Instance.opActivityType != OpActivityType.PrizePoolWarHigher)
            {
                CheckRedDot();
                return;
            }

            if (redDotItemAdvanceWin != null && redDotItemAdvanceWin.show)
            {
                isShow = true;
            }
            
            if (redDotItemAdvanceBox != null && redDotItemAdvanceBox.show)
            {
                isShow = true;
            }
            
            // Clears the advanced parent dot when neither advanced child is shown.
            if (!isShow)
            {
                ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarAdvanced, false, 0, RedDotGroup.Activity);
            }

            // Runs after the tier parent may have been cleared, so the main button sees the
            // updated parent state.
            CheckRedDot();
        }
        
        /// <summary>
        /// 检查主界面红点显示状态
        /// </summary>
        public void CheckRedDot()
        {
            // The main button dot is cleared only when neither tier parent is shown. This method
            // never turns a dot on.
            var isShow = false;
            var redDotItemPrimary = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.JackpotWarPrimary, RedDotGroup.Activity);
            var redDotItemAdvanced = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.JackpotWarAdvanced, RedDotGroup.Activity);
            if (redDotItemPrimary != null && redDotItemPrimary.show)
            {
                isShow = true;
            }

            if (redDotItemAdvanced != null && redDotItemAdvanced.show)
            {
                isShow = true;
            }

            if (isShow)
            {
                return;
            }

            ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.JackpotWarButton, false, 0, RedDotGroup.Activity);
        }
    }
}
