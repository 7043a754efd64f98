/*
 * Keeps the check-in game's shared state in DataCheckInGame in step with server replies that
 * arrive as Event_OpActivity events, then re-sends each reply as the matching Event_CheckInGame
 * event once the data is updated. Init must run before replies arrive, since it wires up the
 * handlers. The Req methods pass requests to OpActivityManager with the stored ActivityId. Each
 * handler that reads an acti_id drops replies whose id differs from that ActivityId. Detail and do
 * replies rebuild CheckInDataList from '|' and ',' separated records and may hide the current
 * game's red dot, while notice replies update existing entries in place.
 */
using System;
using QWData;
using QWLib;

/// 簽到遊戲事件處理

namespace QWLib
{
    public class CheckInGameManager : MonoManagerBase<CheckInGameManager, ICheckInGameManager>, ICheckInGameManager
    {
        /// <summary>
        /// 註冊監聽事件
        /// </summary>
        public override void Init()
        {
            // Base setup runs first, then five handlers are registered, one for each kind of
            // Event_OpActivity reply; a reply that arrives before Init is not handled.
            base.Init();
            Register(Event_OpActivity.RecvOpActiDetial, OnRecvOpActiDetail);
            Register(Event_OpActivity.RecvOpActiDo, OnRecvOpActiDo);
            Register(Event_OpActivity.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
            Register(Event_OpActivity.RecvOpActiReward, OnRecvOpActiReward);
            Register(Event_OpActivity.RecvOpActiNotice, OnRecvOpActiNotice);
        }

        /// <summary>
        /// Reads only the first entry of notice_list and splits it on '|'. Field 2 is a stage
        /// number and field 4 is a value whose meaning depends on that stage. A stage of 4 only
        /// shows a message built from text 2008, field 4 and the unit name from GetCurType, then
        /// returns without changing data or sending the event.
        /// </summary>
        private void OnRecvOpActiNotice(int nEvent, object param)
        {
            var data = (OpActivityNoticeModel)param;
            if (data.IsNullOrDestroyed() || data.acti_id != DataModule<DataCheckInGame>.Instance.ActivityId)
            {
                return;
            }

            // Needs at least one notice with at least five fields; fewer fields throw an
            // out-of-range exception before any data changes.
            string[] arr = data.notice_list[0].Split('|');
            if (int.Parse(arr[2]) == 4)
            {
                string numberType = CheckInGameManager.Instance.GetCurType();
                string msg = LanguageManager.getValueEx(2008) + arr[4] + numberType;
                MessageNotify.Instance.showMessageNotify(msg, null);
                return;
            }

            CheckInModel checkInModel;
            // Every entry whose Period equals field 1 and whose stage (as an int) equals field 2
            // is updated, not just the first. For example, with notice "x|7|s|120|5000", each
            // entry with Period 7 and stage s gets Number 120 and gets 5000 as Pool in SignUp or
            // as Profit in SignIn or Reward. If nothing matches, nothing changes, but the event is
            // still sent.
            for (int i = 0; i < DataModule<DataCheckInGame>.Instance.CheckInDataList.Count; i++)
            {
                checkInModel = DataModule<DataCheckInGame>.Instance.CheckInDataList[i];
                if (checkInModel.Period != int.Parse(arr[1]))
                {
                    continue;
                }

                if ((int)checkInModel.ActivityStage != int.Parse(arr[2]))
                {
                    continue;
                }

                checkInModel.Number = uint.Parse(arr[3]);
                if (checkInModel.ActivityStage == StateItem.SignUp)
                {
                    checkInModel.Pool = uint.Parse(arr[4]);
                }

                if (checkInModel.ActivityStage == StateItem.SignIn || checkInModel.ActivityStage == StateItem.Reward)
                {
                    checkInModel.Profit = int.Parse(arr[4]);
                }
            }

            EventSystem.SendEvent(Event_CheckInGame.RecvOpActiNotice, null);
        }

        private void OnRecvOpActiReward(int nEvent, object param)
        {
        }

        /// <summary>
        /// Each do_result note is split on '|'. Entry 0 is a summary: fields 1 to 3 are total
        /// input, total gain and success count, and field 0 is ignored. Each later entry becomes
        /// one history item from fields 0 to 5. Only field 4 is parsed, as an unsigned profit
        /// state; the rest stay strings. The whole history object is replaced, so an empty
        /// do_result leaves a history with no items and unset totals.
        /// </summary>
        private void OnRecvOpActiDoHistory(int nEvent, object param)
        {
            var data = (OpActivityDoHistoryModel)param;
            if (data.IsNullOrDestroyed() || data.acti_id != DataModule<DataCheckInGame>.Instance.ActivityId)
            {
                return;
            }

            CheckInHistoryModel CheckInHistory = new CheckInHistoryModel();
            for (int i = 0; i < data.do_result.Count; i++)
            {
                string[] arr = data.do_result[i].note.Split('|');
                if (i == 0)
                {
                    CheckInHistory.TotalInput = arr[1];
                    CheckInHistory.TotalGain = arr[2];
                    CheckInHistory.SuccessTimes = arr[3];
                    continue;
                }

                CheckInHistoryItemModel Item = new CheckInHistoryItemModel();
                Item.period = arr[0];
                Item.boughtNumber = arr[1];
                Item.signUpCost = arr[2];
                Item.profit = arr[3];
                Item.profitState = uint.Parse(arr[4]);
                Item.profitRate = arr[5];
                CheckInHistory.CheckInHistoryItemList.Add(Item);
            }

            DataModule<DataCheckInGame>.Instance.CheckInHistoryList = CheckInHistory;
            EventSystem.SendEvent(Event_CheckInGame.RecvOpActiDoHistory, null);
        }

        /// <summary>
        /// A non-zero result code only shows a localized error and returns, leaving CheckInDataList
        /// and listeners untouched. A zero result carries fresh period records in do_result that
        /// replace the list.
        /// </summary>
        private void OnRecvOpActiDo(int nEvent, object param)
        {
            var data = (OpActivityDoModel)param;
            if (data.IsNullOrDestroyed() || data.acti_id != DataModule<DataCheckInGame>.Instance.ActivityId)
            {
                return;
            }

            if (data.result != 0)
            {
                var result = (DoResultItem)data.result;
                string strResult = null;
                // Codes not listed fall back to the same text as Faild (1021); AlreadyReward and
                // AlreadySignIn share one text.
                switch (result)
                {
                    case DoResultItem.Faild:
                        strResult = LanguageManager.getValueEx(1021);
                        break;
                    case DoResultItem.ActiNotRunning:
                        strResult = LanguageManager.getValueEx(10540009);
                        break;
                    case DoResultItem.NotInTime:
                        strResult = LanguageManager.getValueEx(10500007);
                        break;
                    case DoResultItem.CostFaild:
                        strResult = LanguageManager.getValueEx(10500031);
                        break;
                    case DoResultItem.RewardFaild:
                        strResult = LanguageManager.getValueEx(10500012);
                        break;
                    case DoResultItem.NotSignup:
                        strResult = LanguageManager.getValueEx(10540011);
                        break;
                    case DoResultItem.SigninBreakoff:
                        strResult = LanguageManager.getValueEx(10540012);
                        break;
                    case DoResultItem.AlreadyReward:
                        strResult = LanguageManager.getValueEx(10540013);
                        break;
                    case DoResultItem.AlreadySignIn:
                        strResult = LanguageManager.getValueEx(10540013);
                        break;
                    default:
                        strResult = LanguageManager.getValueEx(1021);
                        break;
                }

                MessageNotify.Instance.showMessageNotify(strResult, null);
                return;
            }

            // A missing do_result keeps the old list. Past this point the list is cleared before
            // parsing, so a reply whose records are all malformed leaves it empty.
            if (data.do_result.IsNullOrDestroyed())
            {
                return;
            }

            string[] strResults = data.do_result.Split('|');
            DataModule<DataCheckInGame>.Instance.CheckInDataList.Clear();
            if (strResults.IsNullOrDestroyed())
            {
                return;
            }

            string[] item;
            bool isReward = true;
            for (int i = 0; i < strResults.Length; i++)
            {
                item = strResults[i].Split(',');
                if (item.IsNullOrDestroyed())
                {
                    continue;
                }

                // Records that do not have exactly 13 comma fields are skipped without notice.
                if (item.Length != 13)
                {
                    continue;
                }
                CheckInModel checkInModel = new CheckInModel();
                // Field layout: 0 period, 1 stage, 2 board state, 3 open time text, 4 and 5 begin
                // and end in milliseconds, 6 pool, 7 number, 8 buy times, 9 bought times, 10
                // signed profit, 11 user state, 12 price. Stage and user-state values are
                // converted with Unknow given as the fallback.
                checkInModel.Period = int.Parse(item[0]);
                checkInModel.ActivityStage = Utility.EnumTool.GetEnumValue<StateItem>(int.Parse(item[1]), StateItem.Unknow);
                checkInModel.BoardState = uint.Parse(item[2]);
                checkInModel.OpenTime = item[3];
                // Milliseconds are divided by 1000 before SetBeginTime and SetEndTime; for
                // example, 1700000000123 becomes 1700000000 and the leftover 123 ms is dropped.
                checkInModel.SetBeginTime(long.Parse(item[4]) / 1000);
                checkInModel.SetEndTime(long.Parse(item[5]) / 1000);
                checkInModel.Pool = uint.Parse(item[6]);
                checkInModel.Number = uint.Parse(item[7]);
                checkInModel.BuyTime = uint.Parse(item[8]);
                checkInModel.BoughtTime = uint.Parse(item[9]);
                checkInModel.Profit = int.Parse(item[10]);
                checkInModel.UserState = Utility.EnumTool.GetEnumValue<StateUserItem>(int.Parse(item[11]), StateUserItem.Unknow);
                checkInModel.Price = uint.Parse(item[12]);
                // isReward starts true and turns false only when a record after index 0 has now
                // strictly inside its begin–end window and a user state other than UserReward,
                // UserSignIn, UserExpire or UserNone. The record at index 0 is never checked, and
                // once isReward is false, later records are not checked.
                if (i > 0 && isReward)
                {
                    DateTime now = DateTime.Now;
                    if (now > checkInModel.BeginTime && now < checkInModel.EndTime)
                    {
                        if (checkInModel.UserState != StateUserItem.UserReward
                            && checkInModel.UserState != StateUserItem.UserSignIn
                            && checkInModel.UserState != StateUserItem.UserExpire
                            && checkInModel.UserState != StateUserItem.UserNone)
                        {
                            isReward = false;
                        }
                    }
                }

                DataModule<DataCheckInGame>.Instance.CheckInDataList.Add(checkInModel);
            }

            // The red dot to hide is found by reusing opActivityType's numeric value as a
            // RedDotType, with MAX as the fallback. It is turned off only if it is currently
            // shown, and then CheckRedDot decides whether the button dot can go too.
            if (isReward)
            {
                RedDotType redDotType = Utility.EnumTool.GetEnumValue<RedDotType>((int)DataModule<DataCheckInGame>.Instance.opActivityType, RedDotType.MAX);
                RedDotItem RedGold = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(redDotType, RedDotGroup.Activity);
                if (RedGold != null && RedGold.show)
                {
                    ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(redDotType, false, 0, RedDotGroup.Activity);
                    CheckRedDot();
                }
            }

            EventSystem.SendEvent(Event_CheckInGame.RecvOpActiDo, null);
        }

        /// <summary>
        /// The param is the activity id itself; the detail data is read from DataOpActivity under
        /// the current opActivityType. The extra field must have exactly three '|' records in the
        /// same 13-field layout as do replies, and they pass through the same red-dot check. The
        /// detial field must have exactly five '|' fields: 0 is the price, 1 is a comma list of max
        /// times, and 3 is the sign-in time.
        /// </summary>
        private void OnRecvOpActiDetail(int nEvent, object param)
        {
            var acti_id = (uint)param;
            if (acti_id != DataModule<DataCheckInGame>.Instance.ActivityId)
            {
                return;
            }

            // Runs after the equality check, so a reply for id 0 is dropped even when the stored
            // ActivityId is also 0.
            if (acti_id == 0)
            {
                return;
            }

            var data = DataModule<DataOpActivity>.Instance.OpActivityDetailDic[DataModule<DataCheckInGame>.Instance.opActivityType];
            if (data.IsNullOrDestroyed())
            {
                return;
            }

            string[] str = data.extra.Split('|');
            // Both lists are cleared before parsing, so MaxTimes does not build up across replies.
            // If detial lacks five fields, MaxTimes stays empty while Price and SignInTime keep
            // their earlier values. If extra does not have three records, CheckInDataList stays
            // empty.
            DataModule<DataCheckInGame>.Instance.CheckInDataList.Clear();
            DataModule<DataCheckInGame>.Instance.MaxTimes.Clear();
            CheckInModel checkInModel;

            if (!str.IsNullOrDestroyed() && str.Length == 3)
            {
                bool isReward = true;
                for (int i = 0; i < str.Length; i++)
                {
                    string[] detail = str[i].Split(',');
                    if (detail.IsNullOrDestroyed())
                    {
                        continue;
                    }

                    if (detail.Length != 13)
                    {
                        continue;
                    }

                    checkInModel = new CheckInModel();
                    checkInModel.Period = int.Parse(detail[0]);
                    checkInModel.ActivityStage = Utility.EnumTool.GetEnumValue<StateItem>(int.Parse(detail[1]), StateItem.Unknow);
                    checkInModel.BoardState = uint.Parse(detail[2]);
                    checkInModel.OpenTime = detail[3];
                    checkInModel.SetBeginTime(long.Parse(detail[4]) / 1000);
                    checkInModel.SetEndTime(long.Parse(detail[5]) / 1000);
                    checkInModel.Pool = uint.Parse(detail[6]);
                    checkInModel.Number = uint.Parse(detail[7]);
                    checkInModel.BuyTime = uint.Parse(detail[8]);
                    checkInModel.BoughtTime = uint.Parse(detail[9]);
                    checkInModel.Profit = int.Parse(detail[10]);
                    checkInModel.UserState = Utility.EnumTool.GetEnumValue<StateUserItem>(int.Parse(detail[11]), StateUserItem.Unknow);
                    checkInModel.Price = uint.Parse(detail[12]);
                    DataModule<DataCheckInGame>.Instance.CheckInDataList.Add(checkInModel);

                    if (i > 0 && isReward)
                    {
                        DateTime now = DateTime.Now;
                        if (now > checkInModel.BeginTime && now < checkInModel.EndTime)
                        {
                            if (checkInModel.UserState != StateUserItem.UserReward
                                && checkInModel.UserState != StateUserItem.UserSignIn
                                && checkInModel.UserState != StateUserItem.UserExpire
                                && checkInModel.UserState != StateUserItem.UserNone)
                            {
                                isReward = false;
                            }
                        }
                    }
                }

                if (isReward)
                {
                    RedDotType redDotType = Utility.EnumTool.GetEnumValue<RedDotType>((int)DataModule<DataCheckInGame>.Instance.opActivityType, RedDotType.MAX);
                    RedDotItem RedGold = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(redDotType, RedDotGroup.Activity);
                    if (RedGold != null && RedGold.show)
                    {
                        ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(redDotType, false, 0, RedDotGroup.Activity);
                        CheckRedDot();
                    }
                }
            }

            string[] strResult = data.detial.Split('|');
            if (strResult != null && strResult.Length == 5)
            {
                DataModule<DataCheckInGame>.Instance.Price = strResult[0];

                string[] times = strResult[1].Split(',');
                for (int j = 0; j < times.Length; j++)
                {
                    DataModule<DataCheckInGame>.Instance.MaxTimes.Add(times[j]);
                }

                DataModule<DataCheckInGame>.Instance.SignInTime = strResult[3];
            }

            EventSystem.SendEvent(Event_CheckInGame.RecvOpActiDetial, null);
        }

        #region Request

        public void ReqOpActiDetial()
        {
            // Each request uses the stored ActivityId, so it must be set first; the reply comes
            // back through the handler registered in Init.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial(DataModule<DataCheckInGame>.Instance.ActivityId);
        }

        public void ReqOpActiDo(string doData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDo(DataModule<DataCheckInGame>.Instance.ActivityId, doData);
        }

        public void ReqOpActiDoHistory()
        {
            // The history request sends an empty data string.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDoHistory(DataModule<DataCheckInGame>.Instance.ActivityId, string.Empty);
        }

        public void ReqOpActiReward(string doIdList, string rewardData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiReward(DataModule<DataCheckInGame>.Instance.ActivityId, string.Empty, string.Empty);
        }

        #endregion
        /// <summary>
        /// Reports the game as open exactly when opActivityInfoModel is present.
        /// </summary>
        public bool IsCheckInGameOpen()
        {
            if (DataModule<DataCheckInGame>.Instance.opActivityInfoModel.IsNullOrDestroyed())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Looks up the gold, diamond and lottery dots; a dot that is missing counts as not shown.
        /// When none of the three is shown, the CheckInGameButton dot is hidden. This method never
        /// turns the button dot on.
        /// </summary>
        public void CheckRedDot()
        {
            bool show = false;
            RedDotItem RedGold = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.CheckInGameGold, RedDotGroup.Activity);
            RedDotItem RedDiamond = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.CheckInGameDiamond, RedDotGroup.Activity);
            RedDotItem RedLottery = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetDataItem(RedDotType.CheckInGameLottery, RedDotGroup.Activity);

            if (RedGold != null)
            {
                if (RedGold.show == true)
                {
                    show = true;
                }
            }
            if (RedDiamond != null)
            {
                if (RedDiamond.show == true)
                {
                    show = true;
                }
            }
            if (RedLottery != null)
            {
                if (RedLottery.show == true)
                {
                    show = true;
                }
            }
            if (show == false)
            {
                ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.CheckInGameButton, false, 0, RedDotGroup.Activity);
            }
        }

        /// <summary>
        /// Returns the localized unit name for the current activity type (texts 2049, 2047 and 2048
        /// for lottery, gold and diamond), or an empty string for other types. The notice handler
        /// adds it to the end of its message.
        /// </summary>
        public string GetCurType()
        {
            string numberType = string.Empty;
            OpActivityType type = DataModule<DataCheckInGame>.Instance.opActivityType;

            switch (type)
            {
                case OpActivityType.CheckInGameLottery:
                    numberType = LanguageManager.getValueEx(2049);
                    break;
                case OpActivityType.CheckInGameGold:
                    numberType = LanguageManager.getValueEx(2047);
                    break;
                case OpActivityType.CheckInGameDiamond:
                    numberType = LanguageManager.getValueEx(2048);
                    break;
                default:
                    numberType = string.Empty;
                    break;
            }
            return numberType;
        }
    }
}
