/*
 * Keeps the points-draw activity state in the DataPointsDraw data module in step with replies
 * arriving as op-activity events. Init subscribes the handlers. The request methods forward to
 * OpActivityManager with the stored ActivityId, and the replies come back as events that the
 * handlers filter by that same ID. The detail handler rebuilds pool, point and gear state from
 * comma-separated strings. The do handler turns a draw reply into a DoResultModel, plus a
 * localized message when the reply reports an error. The notice handler applies incremental
 * updates, and UI code listens for the Event_PointsDraw events sent after these updates.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using QWData;

namespace QWLib
{
    public class PointsDrawManager : MonoManagerBase<PointsDrawManager, IPointsDrawManager>, IPointsDrawManager
    {
        public override void Init()
        {
            base.Init();
            // Each non-empty handler below first drops replies whose activity ID differs from
            // DataPointsDraw.ActivityId.
            Register(Event_OpActivity.RecvOpActiDetial, OnRecvOpActiDetail);
            Register(Event_OpActivity.RecvOpActiDo, OnRecvOpActiDo);
            Register(Event_OpActivity.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
            Register(Event_OpActivity.RecvOpActiReward, OnRecvOpActiReward);
            Register(Event_OpActivity.RecvOpActiNotice, OnRecvOpActiNotice);
        }

        private void OnRecvOpActiDetail(int nEvent, object param)
        {
            uint nActiID = (uint)param;
            // An ID of zero also returns, so while ActivityId is unset no state is touched.
            if (nActiID != DataModule<DataPointsDraw>.Instance.ActivityId) { return; }
            if (nActiID == 0) { return; }

            // The dictionary indexer throws KeyNotFoundException if no detail is stored under
            // opActivityType.
            OpActivityDetailModel _modle = DataModule<DataOpActivity>.Instance.OpActivityDetailDic[DataModule<DataPointsDraw>.Instance.opActivityType];
            if (_modle.IsNullOrDestroyed()) { return; }

            DataModule<DataPointsDraw>.Instance.opAcitvityStatus = _modle.status;
            // The gear lists are cleared before the refill so a repeated detail reply doesn't
            // append duplicates; GearScore is only cleared here, never refilled.
            DataModule<DataPointsDraw>.Instance.GearInfo.Clear();
            DataModule<DataPointsDraw>.Instance.GearScore.Clear();

            // detial holds "fishId,target,current"; for example "1001,500,120" sets TargetFishId
            // 1001, TargetNumber 500 and CurrentNumber 120, while fewer than three fields leaves
            // the previous values in place.
            string[] strPoolInfo = _modle.detial.Split(new char[] { ',' });
            if (strPoolInfo.Length >= 3)
            {
                DataModule<DataPointsDraw>.Instance.TargetFishId = System.UInt32.Parse(strPoolInfo[0]);
                DataModule<DataPointsDraw>.Instance.TargetNumber = float.Parse(strPoolInfo[1]);
                DataModule<DataPointsDraw>.Instance.CurrentNumber = float.Parse(strPoolInfo[2]);
            }

            // extra holds "point,gear", so "3400,2" gives CurrentPoint 3400 and CurrentGear 2.
            string[] strGearInfo = _modle.extra.Split(new char[] { ',' });
            if (strGearInfo.Length >= 2)
            {
                DataModule<DataPointsDraw>.Instance.CurrentPoint = System.Int64.Parse(strGearInfo[0]);
                DataModule<DataPointsDraw>.Instance.CurrentGear = int.Parse(strGearInfo[1]);
            }

            for (int nGearID = 0; nGearID < _modle.acti_data.Count; nGearID++)
            {
                GearInformationModel _gearInfoModle = new GearInformationModel();
                _gearInfoModle.SetGearInfo(_modle.acti_data[nGearID]);
                DataModule<DataPointsDraw>.Instance.GearInfo.Add(_gearInfoModle);
            }

            // Sent only after every field and gear is set, so listeners read a complete state.
            EventSystem.SendEvent(Event_PointsDraw.RecvOpActiDetial, null);
        }

        private void OnRecvOpActiDo(int nEvent, object param)
        {
            OpActivityDoModel _modle = (OpActivityDoModel)param;
            if (_modle.IsNullOrDestroyed()) { return; }
            if (_modle.acti_id != DataModule<DataPointsDraw>.Instance.ActivityId) { return; }

            // Result 0 takes the reward path: do_result is "selected|reward,reward,...", so
            // "3|101,102" gives SelectNumber 3 and RewardList 101, 102. Any other count of '|'
            // parts returns without sending an event.
            if (_modle.result == 0)
            {
                string[] arrDoResult = _modle.do_result.Split(new char[] { '|' });
                if (arrDoResult.Length != 2) { return; }

                DoResultModel _modleResult = new DoResultModel();
                _modleResult.Result = _modle.result;
                _modleResult.SelectNumber = uint.Parse(arrDoResult[0]);
                string[] strRewardInfo = arrDoResult[1].Split(new char[] { ',' });
                for (int nRewardIndex = 0; nRewardIndex < strRewardInfo.Length; nRewardIndex++)
                {
                    _modleResult.RewardList.Add(uint.Parse(strRewardInfo[nRewardIndex]));
                }
                EventSystem.SendEvent(Event_PointsDraw.RecvOpActiDo, _modleResult);
                return;
            }

            string strTips = string.Empty;
            uint nResult = _modle.result;
            // Each non-zero result picks a localized tip; unlisted codes fall back to the same
            // text as code 1.
            switch (nResult)
            {
                case 5:
                    strTips = LanguageManager.getValueEx(10500010);
                    break;
                case 7:
                    strTips = LanguageManager.getValueEx(10570009);
                    break;
                case 4:
                    strTips = LanguageManager.getValueEx(10500008);
                    break;
                case 6:
                    strTips = LanguageManager.getValueEx(10570008);
                    break;
                case 3:
                    strTips = LanguageManager.getValueEx(10500007);
                    break;
                case 1:
                    strTips = LanguageManager.getValueEx(10500006);
                    break;
                case 2:
                    strTips = LanguageManager.getValueEx(190822005);
                    break;
                case 8:
                    strTips = LanguageManager.getValueEx(10500012);
                    break;
                default:
                    strTips = LanguageManager.getValueEx(10500006);
                    break;
            }

            // Code 6 instead opens a Yes/No dialog whose OK button calls OnConfirm to request
            // fresh detail.
            if (_modle.result != 6)
            {
                MessageNotify.Instance.showMessageNotify(strTips, null);
            }
            else
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(LanguageKeyDefine.No), null);
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(LanguageKeyDefine.Yes), OnConfirm);
                MessageNotify.Instance.showNotify(strTips, string.Empty, false, true);
            }

            // The error is still reported with a model carrying only Result, so listeners tell it
            // apart from a reward by the non-zero Result and empty RewardList.
            DoResultModel modleResult = new DoResultModel();
            modleResult.Result = _modle.result;
            EventSystem.SendEvent(Event_PointsDraw.RecvOpActiDo, modleResult);
        }
                  

        private void OnConfirm()
        {
            MonoManagerBase<PointsDrawManager, IPointsDrawManager>.Instance.ReqOpActiDetial();
        }


        private void OnRecvOpActiDoHistory(int nEvent, object param)
        {

        }

        private void OnRecvOpActiReward(int nEvent, object param)
        {

        }
        private void OnRecvOpActiNotice(int nEvent, object param)
        {
            OpActivityNoticeModel modle = (OpActivityNoticeModel)param;
            if (modle.IsNullOrDestroyed()) { return; }
            if (modle.acti_id != DataModule<DataPointsDraw>.Instance.ActivityId) { return; }

            for (int i = 0; i < modle.notice_list.Count; i++)
            {
                // Each entry is "type|payload": type 0 updates the pool count, type 1 the points
                // and gear, other types are skipped. For "0|1001,500,130" only the third field is
                // used, setting CurrentNumber to 130. Unlike the detail parse, payloads need
                // exactly three or two fields.
                string[] strNotice = modle.notice_list[i].Split(new char[] { '|' });
                if (strNotice.Length != 2) { continue; }

                int nNoice = int.Parse(strNotice[0]);
                if (nNoice == 0)
                {
                    string[] strPoolInfo = strNotice[1].Split(new char[] { ',' });
                    if (strPoolInfo.Length == 3)
                    {
                        DataModule<DataPointsDraw>.Instance.CurrentNumber = float.Parse(strPoolInfo[2]);
                        EventSystem.SendEvent(Event_PointsDraw.RefreshTargetFishNumber, null);
                    }
                }
                else if (nNoice == 1)
                {
                    // Points and gear change here without any event, so the UI sees them only when
                    // it next reads the data module.
                    string[] strGearInfo = strNotice[1].Split(new char[] { ',' });
                    if (strGearInfo.Length == 2)
                    {
                        DataModule<DataPointsDraw>.Instance.CurrentPoint = System.Int64.Parse(strGearInfo[0]);
                        DataModule<DataPointsDraw>.Instance.CurrentGear = System.Int32.Parse(strGearInfo[1]);
                    }
                }
            }
        }

        #region 功能函数

        public void ReqOpActiDetial()
        {
            // The reply is applied by OnRecvOpActiDetail when its detail event arrives with a
            // matching ID.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial(DataModule<DataPointsDraw>.Instance.ActivityId);
        }

        public void ReqOpActiDo(string data)
        {
            // data is passed on unchanged; its result is handled by OnRecvOpActiDo.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDo(DataModule<DataPointsDraw>.Instance.ActivityId, data);
        }

        public void ReqOpActiDoHistory()
        {

        }

        public void ReqOpActiReward()
        {

        }

        /// <summary>
        /// Only checks that opActivityInfoModel exists; opAcitvityStatus is not consulted.
        /// </summary>
        public bool IsPrizePoolWarOpen()
        {
            //活动是否开启
            if (DataModule<DataPointsDraw>.Instance.opActivityInfoModel.IsNullOrDestroyed()) { return false; }
            return true;
        }
        #endregion
    }
}
