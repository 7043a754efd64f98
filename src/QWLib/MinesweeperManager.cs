/*
 * Keeps the client-side state of a red-envelope minesweeper activity in step with server messages,
 * and gives the UI request, filter and sprite-cache helpers. Init subscribes handlers to
 * Event_OpActivity messages. Each handler first drops messages whose activity id differs from
 * DataMinesweeper.ActivityId. It then parses '|'- and ','-separated strings into models on the
 * shared DataMinesweeper singleton and raises a matching Event_Minesweeper event so views re-read
 * that state. The Req methods forward to OpActivityManager with the current ActivityId, and
 * replies come back through the registered handlers. Filtering reads CurFilterType, MinimumValue
 * and MaxValue from the same singleton, plus the user's uin and coin from DataUser.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using QWData;


namespace QWLib
{
    /// <summary>
    /// Singleton manager exposed through IMinesweeperManager. It has no per-instance state apart
    /// from the sprite cache; all activity data lives on DataModule&lt;DataMinesweeper&gt;.
    /// </summary>
    public class MinesweeperManager : MonoManagerBase<MinesweeperManager, IMinesweeperManager>,IMinesweeperManager
    {

        /// <summary>
        /// base.Init runs before the registrations, and each Register call binds one
        /// opaque-activity event id to the handler that parses it.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Register(Event_OpActivity.RecvOpActiDetial, OnRecvOpActiDetail);
            Register(Event_OpActivity.RecvOpActiDo, OnRecvOpActiDo);
            Register(Event_OpActivity.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
            Register(Event_OpActivity.RecvOpActiReward, OnRecvOpActiReward);
            Register(Event_OpActivity.RecvOpActiNotice, OnRecvOpActiNotice);
        }


        /// <summary>
        /// param carries the activity id. The detail model is looked up by opActivityType rather
        /// than by that id. Its detial string is "amounts|rank|rank…" and its extra string is
        /// '|'-separated pool entries of at least nine comma fields.
        /// </summary>
        void OnRecvOpActiDetail(int nEvent, object param)
        {
            uint activityId = (uint)param;
            if (activityId!= QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId)
            {
                return;
            }
            // Reaching this line means param equals ActivityId, so this only rejects the case
            // where both are zero.
            if (activityId == 0)
            {
                return;
            }

            // The dictionary indexer throws if nothing is stored under opActivityType. The entry
            // that is returned is checked with IsNullOrDestroyed before use.
            OpActivityDetailModel mdl = QWData.DataModule<QWData.DataOpActivity>.Instance.OpActivityDetailDic[QWData.DataModule<QWData.DataMinesweeper>.Instance.opActivityType];
            if (mdl.IsNullOrDestroyed())
            {
                return;
            }

            string[] arr1 = mdl.detial.Split('|');
            string[] arr3 = mdl.extra.Split('|');

            // All four collections are emptied before refilling, so a detail message replaces
            // earlier state instead of appending to it. StepNameList is emptied but not refilled
            // here; only StepMinesweeperForAll notices enqueue into it.
            QWData.DataModule<QWData.DataMinesweeper>.Instance.MinesweeperRank.Clear();
            QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopeAmount.Clear();
            QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool.Clear();
            QWData.DataModule<QWData.DataMinesweeper>.Instance.StepNameList.Clear();

            for (int i = 0; i < arr3.Length; i++)
            {
                // Entries with fewer than nine fields are skipped. For example, "f0,…,f7,1|x,y"
                // adds one envelope with isRob true and drops "x,y".
                string[] arr4 = arr3[i].Split(',');
                if (arr4.Length < 9)
                {
                    continue;
                }

                QWData.RedEnvelopePoolModel redEnvelopePoolModel = new QWData.RedEnvelopePoolModel();
                redEnvelopePoolModel.SetRedEnvelopePoolModel(arr4);
                // isRob is assigned after SetRedEnvelopePoolModel, so this value replaces any
                // isRob that call sets. Field 8 must be numeric, or uint.Parse throws and the rest
                // of the detail is not parsed.
                redEnvelopePoolModel.isRob = uint.Parse(arr4[8]) == 1 ? true:false;
                QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool.Add(redEnvelopePoolModel);
            }

            // With an empty amount section the method returns before raising
            // RecvOpActiDetial. The pool has already been refilled, while amounts and ranks stay
            // empty.
            if (arr1.Length < 1 || arr1[0].Length == 0)
            {
                return;
            }
            // The first section is a comma list of amounts; "10,20,50" adds 10, 20 and 50 in that
            // order. An empty item, such as one left by a trailing comma, makes uint.Parse throw.
            string[] arr2 = arr1[0].Split(',');
            for (int i = 0; i < arr2.Length;i++)
            {
                QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopeAmount.Add(uint.Parse(arr2[i]));
            }

            // Sections from index 1 on are rank rows "uin,nick,pic,coin". For example,
            // "10,20|1001,nick,pic,500" adds one row with Uin 1001 and Coin 500. Rows with fewer
            // than four fields are skipped.
            for (int i = 1; i < arr1.Length; i++)
            {
                string[] arr6 = arr1[i].Split(',');
                if (arr6.Length < 4)
                {
                    continue;
                }
                QWData.MinesweeperRankModel minesweeperRankModel = new QWData.MinesweeperRankModel();                

                minesweeperRankModel.Uin = uint.Parse(arr6[0]);
                minesweeperRankModel.NickName = arr6[1];
                minesweeperRankModel.HeadPic = arr6[2];

                minesweeperRankModel.Coin = uint.Parse(arr6[3]);
                QWData.DataModule<QWData.DataMinesweeper>.Instance.MinesweeperRank.Add(minesweeperRankModel);
            }

            // Raised only after the whole message has parsed, so listeners see the pool, amounts
            // and ranks from the same message.
            EventSystem.SendEvent(Event_Minesweeper.RecvOpActiDetial);
        }

        void OnRecvOpActiDo(int nEvent, object param)
        {
            OpActivityDoModel nInfo = (OpActivityDoModel)param;
            if (nInfo.IsNullOrDestroyed())
            {
                return;
            }
            if (nInfo.acti_id != QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId)
            {
                return;
            }


        }

        /// <summary>
        /// Replaces the history lists. history_result chooses how each do_result note is read. All
        /// three branches add their records to SendRedEnvelopeList, while ReceiveRedEnvelopeList
        /// and StepRedEnvelopeList are only emptied here.
        /// </summary>
        void OnRecvOpActiDoHistory(int nEvent, object param)
        {
            OpActivityDoHistoryModel nInfo = (OpActivityDoHistoryModel)param;
            if (nInfo.IsNullOrDestroyed())
            {
                return;
            }
            if (nInfo.acti_id != QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId)
            {
                return;
            }

            QWData.DataModule<QWData.DataMinesweeper>.Instance.SendRedEnvelopeList.Clear();
            QWData.DataModule<QWData.DataMinesweeper>.Instance.ReceiveRedEnvelopeList.Clear();
            QWData.DataModule<QWData.DataMinesweeper>.Instance.StepRedEnvelopeList.Clear();

            // Kind 0 history. A note must split into exactly three '|' sections, and its first
            // section picks the record type: 0, 1 or 3. Notes with any other type are dropped.
            if(uint.Parse(nInfo.history_result) == 0)
            {
                for (int i = 0; i < nInfo.do_result.Count; i++)
                {
                    string[] noteArr = nInfo.do_result[i].note.Split('|');
                    if (noteArr.Length != 3)
                    {
                        continue;
                    }
                    if(int.Parse(noteArr[0]) == 0)
                    {
                        // Type 0 adds a record only when the envelope section has at least nine
                        // fields; field 8 becomes SendTime.
                        string[] containerInfo = noteArr[1].Split(',');
                        if (containerInfo.Length >= 9)
                        {
                            QWData.RedEnvelopeRecordModel redEnvelopeRecordModel = new QWData.RedEnvelopeRecordModel();
                            redEnvelopeRecordModel.RedEnvelopeInfo.SetRedEnvelopePoolModel(containerInfo);
                            redEnvelopeRecordModel.SendTime = containerInfo[8];

                            QWData.DataModule<QWData.DataMinesweeper>.Instance.SendRedEnvelopeList.Add(redEnvelopeRecordModel);
                        }
                    }
                    else if(int.Parse(noteArr[0]) == 1)
                    {
                        // Type 1 always adds a record. The envelope part (nine or more fields,
                        // SendTime from field 8) and the receive part (six or more fields,
                        // ReceiveTime from field 5) are each filled only when long enough; a short
                        // part keeps the model's defaults.
                        string[] robRedEnvelope = noteArr[1].Split(',');
                        QWData.RedEnvelopeRecordModel redEnvelopeRecordModel = new QWData.RedEnvelopeRecordModel();
                        if (robRedEnvelope.Length >= 9)
                        {
                            redEnvelopeRecordModel.RedEnvelopeInfo.SetRedEnvelopePoolModel(robRedEnvelope);
                            redEnvelopeRecordModel.SendTime = robRedEnvelope[8];
                        }
                        string[] receiveRedEnvelope = noteArr[2].Split(',');
                        if (receiveRedEnvelope.Length >= 6)
                        {
                            redEnvelopeRecordModel.ReceiveInfo.SetReceiveRedEnvelopeModel(receiveRedEnvelope);
                            redEnvelopeRecordModel.ReceiveTime = receiveRedEnvelope[5];
                        }

                        QWData.DataModule<QWData.DataMinesweeper>.Instance.SendRedEnvelopeList.Add(redEnvelopeRecordModel);
                    }
                    else if (int.Parse(noteArr[0]) == 3)
                    {
                        string[] containerInfo = noteArr[1].Split(',');
                        QWData.RedEnvelopeRecordModel redEnvelopeRecordModel = new QWData.RedEnvelopeRecordModel();
                        if (containerInfo.Length >= 9)
                        {
                            redEnvelopeRecordModel.RedEnvelopeInfo.SetRedEnvelopePoolModel(containerInfo);
                            redEnvelopeRecordModel.SendTime = containerInfo[8];
                        }
                        // Type 3 reads the third section as "num,coin,time". For example,
                        // "2,300,t" gives ReturnNum 2, ReturnCoin 300 and ReturnTime "t".
                        string[] returnInfo = noteArr[2].Split(',');
                        if (returnInfo.Length >= 3)
                        {
                            redEnvelopeRecordModel.ReturnNum = uint.Parse(returnInfo[0]);
                            redEnvelopeRecordModel.ReturnCoin = uint.Parse(returnInfo[1]);
                            redEnvelopeRecordModel.ReturnTime = returnInfo[2];
                        }

                        QWData.DataModule<QWData.DataMinesweeper>.Instance.SendRedEnvelopeList.Add(redEnvelopeRecordModel);
                    }
                }                
            }
            else if (uint.Parse(nInfo.history_result) == 1)
            {
                // Kinds 1 and 2 do not check the section count. Every note needs at least three
                // '|' sections, or noteArr[2] throws.
                for (int i = 0; i < nInfo.do_result.Count; i++)
                {
                    string[] noteArr = nInfo.do_result[i].note.Split('|');
                    string[] containerInfo = noteArr[1].Split(',');
                    QWData.RedEnvelopeRecordModel redEnvelopeRecordModel = new QWData.RedEnvelopeRecordModel();
                    if (containerInfo.Length >= 9)
                    {
                        redEnvelopeRecordModel.RedEnvelopeInfo.SetRedEnvelopePoolModel(containerInfo);
                        redEnvelopeRecordModel.SendTime = containerInfo[8];
                    }
                    string[] receiveInfo = noteArr[2].Split(',');
                    if (receiveInfo.Length >= 6)
                    {
                        redEnvelopeRecordModel.ReceiveInfo.SetReceiveRedEnvelopeModel(receiveInfo);
                        redEnvelopeRecordModel.ReceiveTime = receiveInfo[5];
                    }

                    QWData.DataModule<QWData.DataMinesweeper>.Instance.SendRedEnvelopeList.Add(redEnvelopeRecordModel);
                }
            }
            else if(uint.Parse(nInfo.history_result) == 2)
            {
                for (int i = 0; i < nInfo.do_result.Count; i++)
                {
                    string[] noteArr = nInfo.do_result[i].note.Split('|');
                    string[] containerInfo = noteArr[1].Split(',');
                    QWData.RedEnvelopeRecordModel redEnvelopeRecordModel = new QWData.RedEnvelopeRecordModel();
                    if (containerInfo.Length >= 9)
                    {
                        redEnvelopeRecordModel.RedEnvelopeInfo.SetRedEnvelopePoolModel(containerInfo);
                        redEnvelopeRecordModel.SendTime = containerInfo[8];
                    }
                    string[] receiveInfo = noteArr[2].Split(',');
                    if (receiveInfo.Length >= 6)
                    {
                        redEnvelopeRecordModel.ReceiveInfo.SetReceiveRedEnvelopeModel(receiveInfo);
                        redEnvelopeRecordModel.ReceiveTime = receiveInfo[5];
                    }
                    // Kind 2 parses exactly as kind 1 but also tags each record as
                    // SendRedEnvelope.
                    redEnvelopeRecordModel.RecordType = QWData.RedEnvelopeRecordType.SendRedEnvelope;

                    QWData.DataModule<QWData.DataMinesweeper>.Instance.SendRedEnvelopeList.Add(redEnvelopeRecordModel);
                }
            }

            // The payload is history_result parsed again as uint, so listeners can tell which kind
            // of history was just stored.
            EventSystem.SendEvent(Event_Minesweeper.RecvOpActiDoHistory, uint.Parse(nInfo.history_result));
        }

        void OnRecvOpActiReward(int nEvent, object param)
        {
            OpActivityRewardModel nInfo = (OpActivityRewardModel)param;
            if (nInfo.IsNullOrDestroyed())
            {
                return;
            }
            if (nInfo.acti_id != QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId)
            {
                return;
            }


        }

        /// <summary>
        /// Only the first notice_list entry is handled. Its first '|' field is cast to
        /// MineswweperNoticeType. RecvOpActiNotice is raised at the end unless a branch returns
        /// early.
        /// </summary>
        void OnRecvOpActiNotice(int nEvent, object param)
        {
            OpActivityNoticeModel nInfo = (OpActivityNoticeModel)param;


            QWData.MineswweperNoticeType noticeType = QWData.MineswweperNoticeType.Unknow;
            if (nInfo.IsNullOrDestroyed())
            {
                return;
            }
            if (nInfo.acti_id != QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId)
            {
                return;
            }
            if (nInfo.notice_list.Count < 1)
            {
                return;
            }

            string[] arr1 = nInfo.notice_list[0].Split('|');
            noticeType = (QWData.MineswweperNoticeType)int.Parse(arr1[0]);

            // Type 0 is a new envelope. It is added to the pool whatever the filter.
            // AddRedEnvelope is raised only when the envelope passes CurFilterType under the same
            // rules as GetFilterRedEnvelope, and that path returns without raising
            // RecvOpActiNotice.
            if ((int)noticeType == 0)
            {
                if (arr1.Length >= 2)
                {
                    string[] noticeContentInfo = arr1[1].Split(',');
                    if (noticeContentInfo.Length >= 9)
                    {
                        QWData.RedEnvelopePoolModel redEnvelope = new QWData.RedEnvelopePoolModel();
                        // Here isRob is assigned before SetRedEnvelopePoolModel runs.
                        redEnvelope.isRob = uint.Parse(noticeContentInfo[8]) == 1 ? true : false;
                        redEnvelope.SetRedEnvelopePoolModel(noticeContentInfo);
                        QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool.Add(redEnvelope);

                        // Filter value 0 shows every envelope, so any new one triggers
                        // AddRedEnvelope.
                        if ((int)QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == 0)
                        {
                            EventSystem.SendEvent(Event_Minesweeper.AddRedEnvelope);
                            return;
                        }
                        if (QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == QWData.FilterType.Can)
                        {
                            // Under the Can filter, the user's own envelopes and ones already
                            // robbed are rejected outright. Returning here also skips
                            // RecvOpActiNotice.
                            if (redEnvelope.Uin == QWData.DataModule<QWData.DataUser>.Instance.uin || redEnvelope.isRob)
                            {
                                return;
                            }
                            // Cost is amount times Magnification, truncated to uint. For example,
                            // amount 10000 with Magnification 1.5 gives 15000, and a coin balance
                            // of 15000 passes.
                            float cost = (float)(redEnvelope.RedEnvelopeAmount * redEnvelope.Magnification);
                            if (QWData.DataModule<QWData.DataUser>.Instance.coin >= (uint)cost)
                            {
                                EventSystem.SendEvent(Event_Minesweeper.AddRedEnvelope);
                                return;
                            }
                        }
                        // Amount divided by 10000 must lie within MinimumValue to MaxValue,
                        // inclusive. With bounds 1 and 5, an amount of 30000 gives 3 and passes.
                        // An envelope that fails falls through to RecvOpActiNotice.
                        if (QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == QWData.FilterType.SpecifiedRange
                            && QWData.DataModule<QWData.DataMinesweeper>.Instance.MinimumValue <= (redEnvelope.RedEnvelopeAmount / 10000)
                            && QWData.DataModule<QWData.DataMinesweeper>.Instance.MaxValue >= (redEnvelope.RedEnvelopeAmount / 10000))
                        {
                            EventSystem.SendEvent(Event_Minesweeper.AddRedEnvelope);
                            return;
                        }
                    }
                }
            }
            else if(noticeType == QWData.MineswweperNoticeType.RobRedEnvelopeNotice)
            {
                // Rob notice. It fills the single shared RobRedEnvelopNotice, and each part is
                // applied only when it has enough fields.
                if (arr1.Length >= 3)
                {
                    string[] noticeContentInfo = arr1[1].Split(',');
                    if (noticeContentInfo.Length >= 8)
                    {
                        QWData.DataModule<QWData.DataMinesweeper>.Instance.RobRedEnvelopNotice.RedEnvelopeInfo.SetRedEnvelopePoolModel(noticeContentInfo);
                    }
                    string[] receiveInfo = arr1[2].Split(',');
                    if (receiveInfo.Length >= 5)
                    {
                        QWData.DataModule<QWData.DataMinesweeper>.Instance.RobRedEnvelopNotice.ReceiveInfo.SetReceiveRedEnvelopeModel(receiveInfo);
                    }
                    // The payload reads field 3 of the envelope section even when the eight-field
                    // check above failed, so that section needs at least four fields.
                    EventSystem.SendEvent(Event_Minesweeper.RobRedEnvelope, uint.Parse(noticeContentInfo[3]));
                }
            }
            else if(noticeType == QWData.MineswweperNoticeType.RedEnvelopeExpiredNotice)
            {
                // Expired notice. It stores formatted text rather than raising its own event, and
                // listeners pick it up from RecvOpActiNotice.
                if (arr1.Length >= 3)
                {
                    string[] RedEnvelopPoolmationInfo = arr1[1].Split(',');
                    string[] HeadPicInfo = arr1[2].Split(',');
                    if (RedEnvelopPoolmationInfo.Length >= 8 && HeadPicInfo.Length >= 2)
                    {
                        // Remaining values are totals minus what was taken. For example, fields 4
                        // and 5 of 1000 and 10, with a second section of "3,400", give leftCount 7
                        // and leftAmount 600. Field 6 is shown divided by 100.
                        int leftCount = int.Parse(RedEnvelopPoolmationInfo[5]) - int.Parse(HeadPicInfo[0]);
                        int leftAmount = int.Parse(RedEnvelopPoolmationInfo[4]) - int.Parse(HeadPicInfo[1]);
                        string rData = string.Format(LanguageManager.getValueEx(10560024), RedEnvelopPoolmationInfo[4], RedEnvelopPoolmationInfo[5], float.Parse(RedEnvelopPoolmationInfo[6])/100, RedEnvelopPoolmationInfo[7], HeadPicInfo[0], leftAmount, leftCount, HeadPicInfo[1]);
                        QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopeExpiredNotice = rData;
                    }
                }
            }
            else if (noticeType == QWData.MineswweperNoticeType.EnvelopeForAll)
            {
                if (arr1.Length >= 2)
                {
                    // ReceiveList is rebuilt from sections 2 onward, each with at least five
                    // fields. Section 1 describes the envelope itself.
                    QWData.DataModule<QWData.DataMinesweeper>.Instance.ReceiveList.Clear();
                    for (int i = 2; i < arr1.Length; i++)
                    {
                        string[] arr2 = arr1[i].Split(',');
                        if (arr2.Length < 5)
                        {
                            continue;
                        }
                        QWData.ReceiveRedEnvelopeModel receiveRedEnvelopeModel = new QWData.ReceiveRedEnvelopeModel();

                        receiveRedEnvelopeModel.SetReceiveRedEnvelopeModel(arr2);

                        QWData.DataModule<QWData.DataMinesweeper>.Instance.ReceiveList.Add(receiveRedEnvelopeModel);
                    }

                    string[] noticeContentInfo = arr1[1].Split(',');
                    if (noticeContentInfo.Length >= 8)
                    {
                        // When the number of stored receivers equals envelope field 5, the
                        // envelope is removed; otherwise it is reported as returned. For example,
                        // a field 5 of "5" with five valid receiver sections raises
                        // RemoveRedEnvelope. Both events carry field 3.
                        if(QWData.DataModule<QWData.DataMinesweeper>.Instance.ReceiveList.Count == uint.Parse(noticeContentInfo[5]))
                        {
                            EventSystem.SendEvent(Event_Minesweeper.RemoveRedEnvelope, uint.Parse(noticeContentInfo[3]));                            
                        }
                        else
                        {
                            EventSystem.SendEvent(Event_Minesweeper.ReturnRedEnvelop, uint.Parse(noticeContentInfo[3]));                                                        
                        }
                    }
                }
            }
            else if(noticeType == QWData.MineswweperNoticeType.StepMinesweeperForAll)
            {
                if (arr1.Length >= 2)
                {
                    string[] noticeContentInfo = arr1[1].Split(',');
                    if (noticeContentInfo.Length >= 2)
                    {
                        // Only field 1 of the notice is queued. The queue keeps growing until a
                        // detail message clears it.
                        QWData.DataModule<QWData.DataMinesweeper>.Instance.StepNameList.Enqueue(noticeContentInfo[1]);
                    }
                }
            }                
            else if(noticeType == QWData.MineswweperNoticeType.RankNotice)
            {
                // Replaces the rank list with rows in the same "uin,nick,pic,coin" format that the
                // detail handler reads.
                QWData.DataModule<QWData.DataMinesweeper>.Instance.MinesweeperRank.Clear();
                for(int i=1;i<arr1.Length;i++)
                {
                    string[] arr2 = arr1[i].Split(',');
                    if (arr2.Length < 4)
                    {
                        continue;
                    }
                    MinesweeperRankModel minesweeperRankModel = new MinesweeperRankModel();
                    minesweeperRankModel.Uin = uint.Parse(arr2[0]);
                    minesweeperRankModel.NickName = arr2[1];
                    minesweeperRankModel.HeadPic = arr2[2];
                    minesweeperRankModel.Coin = uint.Parse(arr2[3]);
                    QWData.DataModule<QWData.DataMinesweeper>.Instance.MinesweeperRank.Add(minesweeperRankModel);
                }
            }

            // The payload is the parsed notice type, and Unknow stays only if the cast produced
            // it.
            EventSystem.SendEvent(Event_Minesweeper.RecvOpActiNotice, noticeType);
        }


        /// <summary>
        /// Each Req method depends on ActivityId being set; the answer arrives later through the
        /// handler registered for that event in Init.
        /// </summary>
        public void ReqOpActiDetial()
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDetial(QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId);
        }

        public void ReqOpActiDo(string doData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDo(QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId, doData);
        }

        public void ReqOpActiDoHistory(string historyData)
        {
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiDoHistory(QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId, historyData);
        }

        public void ReqOpActiReward()
        {
            // Asks for the reward with both extra arguments passed as string.Empty.
            MonoManagerBase<OpActivityManager, IOpActivityManager>.Instance.ReqOpActiReward(QWData.DataModule<QWData.DataMinesweeper>.Instance.ActivityId, string.Empty, string.Empty);
        }

        public bool IsMinesweeperOpen()
        {
            // Open means only that opActivityInfoModel passes the IsNullOrDestroyed check.
            if(QWData.DataModule<QWData.DataMinesweeper>.Instance.opActivityInfoModel.IsNullOrDestroyed())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For filter value 0 and for Unknow, this returns the pool list itself, so changes made by
        /// a caller change RedEnvelopePool. Can and SpecifiedRange return a new list, and any other
        /// filter value yields an empty one.
        /// </summary>
        public List<QWData.RedEnvelopePoolModel> GetFilterRedEnvelope()
        {
            List<QWData.RedEnvelopePoolModel> listRedEnvelopePool = new List<QWData.RedEnvelopePoolModel>();
            if((int)QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == 0)
            {
                listRedEnvelopePool = QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool;
            }
            if (QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == QWData.FilterType.Can)
            {
                listRedEnvelopePool = FilterList();
            }
            if (QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == QWData.FilterType.SpecifiedRange)
            {
                for (int i=0;i< QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool.Count;i++)
                {
                    RedEnvelopePoolModel redEnvelope = QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool[i];
                    if (QWData.DataModule<QWData.DataMinesweeper>.Instance.MinimumValue <= (redEnvelope.RedEnvelopeAmount / 10000)
                        && QWData.DataModule<QWData.DataMinesweeper>.Instance.MaxValue >= (redEnvelope.RedEnvelopeAmount / 10000))
                    {
                        listRedEnvelopePool.Add(redEnvelope);
                    }
                }
            }
            if (QWData.DataModule<QWData.DataMinesweeper>.Instance.CurFilterType == QWData.FilterType.Unknow)
            {
                listRedEnvelopePool = QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool;
            }
            return listRedEnvelopePool;
        }


        /// <summary>
        /// Keeps envelopes the user can rob: not their own, not already robbed, and costing no more
        /// than their coin, with cost computed as in the Can notice rule.
        /// </summary>
        List<QWData.RedEnvelopePoolModel> FilterList()
        {
            List<QWData.RedEnvelopePoolModel> listRedEnvelopePool = new List<QWData.RedEnvelopePoolModel>();
            for (int i = 0; i < QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool.Count; i++)
            {
                if (QWData.DataModule<QWData.DataUser>.Instance.uin == QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool[i].Uin ||
                    QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool[i].isRob)
                {
                    continue;
                }
                float cost = (float)(QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool[i].RedEnvelopeAmount * QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool[i].Magnification);
                if (QWData.DataModule<QWData.DataUser>.Instance.coin >= (uint)cost)
                {
                    listRedEnvelopePool.Add(QWData.DataModule<QWData.DataMinesweeper>.Instance.RedEnvelopePool[i]);
                }
            }
            return listRedEnvelopePool;
        }

        public void AutoRobRedEnvelope()
        {
            // Every affordable envelope is requested as "1|<RedEnvelopeId>". Affordability is
            // judged once against the current coin for all of them, because coin is not lowered
            // between requests.
            List<QWData.RedEnvelopePoolModel> listRedEnvelopePool = FilterList();

            for (int index = 0; index < listRedEnvelopePool.Count; index++)
            {
                string data = "1|" + listRedEnvelopePool[index].RedEnvelopeId;
                ReqOpActiDo(data);
            }
        }


        /// <summary>
        /// Once the cache holds more than 50 entries, the first key yielded by enumeration is
        /// removed before storing. A new key at 51 entries removes one and adds one, so the cache
        /// peaks at 51.
        /// </summary>
        public void SetSprite(string fileName, Sprite sprite)
        {
            if (_headDic.Count > 50)
            {
                // The break ends the loop immediately after Remove, because continuing to
                // enumerate a changed Dictionary would throw.
                foreach (var item in _headDic)
                {
                    _headDic.Remove(item.Key);
                    break;
                }
            }
            // GetSpriteByUrl looks up url.GetHashCode().ToString(), so a sprite stored under any
            // other form of key is never returned by it.
            _headDic[fileName] = sprite;
        }

        /// <summary>
        /// Returns a cached sprite only if it passes IsNullOrDestroyed. Otherwise it stores a null
        /// placeholder under the key and returns null, and such placeholders count toward the
        /// 50-entry limit in SetSprite.
        /// </summary>
        public Sprite GetSpriteByUrl(string url)
        {
            var md5Str = url.GetHashCode().ToString();
            if(!_headDic.ContainsKey(md5Str))
            {
                _headDic[md5Str] = null;
            }
            else
            {
                if (!_headDic[md5Str].IsNullOrDestroyed())
                {
                    return _headDic[md5Str];
                }
                _headDic[md5Str] = null;
            }
            return null;
        }

        /// <summary>
        /// String-keyed sprite cache. Values may be null placeholders written by GetSpriteByUrl.
        /// </summary>
        private Dictionary<string, Sprite> _headDic = new Dictionary<string, Sprite>();
    }
}
