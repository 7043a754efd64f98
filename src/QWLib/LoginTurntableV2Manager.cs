using System.Collections.Generic;
using QWData;

namespace QWLib
{
    /// <summary>
    /// Login turntable (activity type 66). Parses the server's replies into
    /// DataActivityBase&lt;DataLoginTurntableV2&gt; and passes them on as Event_LoginTurntableV2.
    /// Replies for other activities are ignored by comparing acti_id.
    /// Payloads, in the '|' and ',' style of the other activities:
    /// - detail detial: "status,continuousLogin,freeTurntable,countDown|vip,vip,…|day,day,…|freeResult|payResult"
    ///   where a result is "oneIndex,oneAward,twoIndex,twoAward,threeIndex,loginBonus,vipBonus,totalAward";
    /// - detail extra: six '|' parts, the comma values of each wheel in TurntableIndexEnum order;
    /// - do: do_data "0" free, "1" paid; do_result "type|result" with the same result form;
    /// - reward: reward_data "0" free, "1" paid; result 0 is success;
    /// - notice: sent once the paid turntable has been bought.
    /// </summary>
    public class LoginTurntableV2Manager : ActivityMgrBase<LoginTurntableV2Manager, ILoginTurntableV2Manager>, ILoginTurntableV2Manager
    {
        #region OpActivityIF Methods

        protected override void OnRecvOpActiDetail(int nEvent, object param)
        {
            uint acti_id = (uint)param;
            var data = DataActivityBase<DataLoginTurntableV2>.Instance;
            if (acti_id != data.ActivityId || acti_id == 0)
            {
                return;
            }

            OpActivityDetailModel detailModel;
            if (!DataModule<DataOpActivity>.Instance.OpActivityDetailDic.TryGetValue(data.opActivityType, out detailModel) || detailModel == null)
            {
                return;
            }

            // Parts that are missing keep the values stored before.
            string[] detial = (detailModel.detial ?? string.Empty).Split('|');
            string[] state = detial[0].Split(',');
            if (state.Length == 4)
            {
                data.TurntableStatus = (TurntableStatusEnum)int.Parse(state[0]);
                data.ContinuousLogin = uint.Parse(state[1]);
                data.FreeTurntable = uint.Parse(state[2]);
                data.CountDown = uint.Parse(state[3]);
            }
            if (detial.Length > 1)
            {
                data.VIPBonus = ParseList(detial[1]);
            }
            if (detial.Length > 2)
            {
                data.ConsecutiveDays = ParseList(detial[2]);
            }
            if (detial.Length > 3)
            {
                SetAwardResult(data.FreeAwardResult, detial[3]);
            }
            if (detial.Length > 4)
            {
                SetAwardResult(data.PayAwardResult, detial[4]);
            }

            // One table per wheel, indexed by TurntableIndexEnum.
            string[] extra = (detailModel.extra ?? string.Empty).Split('|');
            var rewardList = new List<TurntableRewardModel>();
            for (int i = 0; i < extra.Length; i++)
            {
                var model = new TurntableRewardModel();
                model.RewardList = ParseList(extra[i]);
                rewardList.Add(model);
            }
            data.RewardList = rewardList;

            CheckRedDot();

            EventSystem.SendEvent(Event_LoginTurntableV2.RecvOpActiDetial, acti_id);
        }

        protected override void OnRecvOpActiDo(int nEvent, object param)
        {
            OpActivityDoModel doModel = (OpActivityDoModel)param;
            var data = DataActivityBase<DataLoginTurntableV2>.Instance;
            if (doModel == null || doModel.acti_id != data.ActivityId)
            {
                return;
            }

            if (doModel.result != 0)
            {
                ShowError(doModel.result);
                return;
            }

            string[] result = (doModel.do_result ?? string.Empty).Split('|');
            if (result.Length != 2)
            {
                return;
            }

            // The drawn wheel waits for its reward to be collected.
            TurntableTypeEnum type = (TurntableTypeEnum)int.Parse(result[0]);
            if (type == TurntableTypeEnum.Pay)
            {
                SetAwardResult(data.PayAwardResult, result[1]);
                data.TurntableStatus = TurntableStatusEnum.PayUnAvailable;
            }
            else
            {
                SetAwardResult(data.FreeAwardResult, result[1]);
                data.TurntableStatus = TurntableStatusEnum.FreeUnAvailable;
            }

            EventSystem.SendEvent(Event_LoginTurntableV2.RecvOpActiDo, type);
        }

        protected override void OnRecvOpActiDoHistory(int nEvent, object param)
        {
        }

        protected override void OnRecvOpActiReward(int nEvent, object param)
        {
            OpActivityRewardModel rewardModel = (OpActivityRewardModel)param;
            var data = DataActivityBase<DataLoginTurntableV2>.Instance;
            if (rewardModel == null || rewardModel.acti_id != data.ActivityId)
            {
                return;
            }

            if (rewardModel.result != 0)
            {
                ShowError(rewardModel.result);
                return;
            }

            // After the free reward the paid turntable is offered (its countdown comes from the
            // last detail); after the paid reward the day is done.
            if (data.TurntableStatus == TurntableStatusEnum.PayUnAvailable)
            {
                data.TurntableStatus = TurntableStatusEnum.PayReceived;
            }
            else
            {
                data.TurntableStatus = TurntableStatusEnum.Unpaid;
            }

            CheckRedDot();

            EventSystem.SendEvent(Event_LoginTurntableV2.RecvOpActiReward, (int)rewardModel.result);
        }

        protected override void OnRecvOpActiNotice(int nEvent, object param)
        {
            OpActivityNoticeModel noticeModel = (OpActivityNoticeModel)param;
            var data = DataActivityBase<DataLoginTurntableV2>.Instance;
            if (noticeModel == null || noticeModel.acti_id != data.ActivityId)
            {
                return;
            }

            // The paid turntable has been bought and can now be drawn.
            data.TurntableStatus = TurntableStatusEnum.PayAvailable;

            EventSystem.SendEvent(Event_LoginTurntableV2.RecvOpActiNotice, noticeModel.notice_list);
        }

        #endregion

        #region 请求

        public void ReqOpActiDetial()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial(DataActivityBase<DataLoginTurntableV2>.Instance.ActivityId);
        }

        public void ReqOpActiDo(string doData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDo(DataActivityBase<DataLoginTurntableV2>.Instance.ActivityId, doData);
        }

        public void ReqOpActiDoHistory()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDoHistory(DataActivityBase<DataLoginTurntableV2>.Instance.ActivityId, string.Empty);
        }

        public void ReqOpActiReward(string rewardData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiReward(DataActivityBase<DataLoginTurntableV2>.Instance.ActivityId, string.Empty, rewardData);
        }

        #endregion

        public override bool IsActivityExits()
        {
            return !DataActivityBase<DataLoginTurntableV2>.Instance.opActivityInfoModel.IsNullOrDestroyed();
        }

        /// <summary>
        /// Empty pieces, as from "1,,3" or an empty part, are skipped.
        /// </summary>
        private static List<uint> ParseList(string text)
        {
            var list = new List<uint>();
            string[] items = text.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                if (string.IsNullOrEmpty(items[i]))
                    continue;
                list.Add(uint.Parse(items[i]));
            }
            return list;
        }

        /// <summary>
        /// Fills the result in place from its eight comma fields; any other count leaves it as it
        /// was.
        /// </summary>
        private static void SetAwardResult(AwardResultModel model, string text)
        {
            string[] items = text.Split(',');
            if (model == null || items.Length != 8)
            {
                return;
            }
            model.TurntableOneIndex = uint.Parse(items[0]);
            model.TurntableOneAward = uint.Parse(items[1]);
            model.TurntableTwoIndex = uint.Parse(items[2]);
            model.TurntableTwoAward = uint.Parse(items[3]);
            model.TurntableThreeIndex = uint.Parse(items[4]);
            model.LoginBonus = uint.Parse(items[5]);
            model.VIPBonus = uint.Parse(items[6]);
            model.TotalAward = uint.Parse(items[7]);
        }

        private static void ShowError(uint result)
        {
            MessageNotify.Instance.showMessageNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg((int)result, ErrorGroup.ActivityErrorCode), null);
        }

        /// <summary>
        /// The hall button's red dot is cleared once nothing is left to draw or collect.
        /// </summary>
        private static void CheckRedDot()
        {
            TurntableStatusEnum status = DataActivityBase<DataLoginTurntableV2>.Instance.TurntableStatus;
            if (status == TurntableStatusEnum.FreeReceived
                || status == TurntableStatusEnum.Unpaid
                || status == TurntableStatusEnum.PayReceived)
            {
                ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.Turnplate2, false, 0, RedDotGroup.Activity);
            }
        }
    }
}
