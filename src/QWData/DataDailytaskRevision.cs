/*
 * Holds the state for the daily task revision activity: draw, reward, task and box lists together
 * with active-value counters, with the activity type set in Init. DailyTaskModel fills one task
 * from an OperateActivityDataExModel. It splits the note on commas and takes the number after the
 * colon in the target and complete values. For LIVENESS_NUM tasks it also requests the reward, and
 * when that reply comes back it builds TaskRewardDes and sends RecvRewardDec.
 */
using System.Collections.Generic;
using UnityEngine;
using QWLib;

namespace QWData
{
    public class DataDailyTaskRevision : DataActivityBase<DataDailyTaskRevision>
    {
        private List<int> _drawList = new List<int>();
        private List<uint> _rewardList = new List<uint>();
        private List<DailyTaskModel> _taskList = new List<DailyTaskModel>();
        public List<DailyTaskModel> _boxList = new List<DailyTaskModel>();

        public uint TotalActiveValue { get; set; }
        public uint RemainingActiveValue { get; set; }
        public uint NeedActiveValue { get; set; }
        public uint NumberOfDraws { get; set; }

        public List<int> DrawList { get { return _drawList; } }
        public List<uint> RewardList { get { return _rewardList; } }
        public List<DailyTaskModel> TaskList { get { return _taskList;} }

        /// <summary>
        /// Returns the same list as the public field _boxList.
        /// </summary>
        public List<DailyTaskModel> BoxList { get { return _boxList; } }

        public float MaxBoxActivity { get; set; }

        public override void Init()
        {
            base.Init();
            _opActivityType = OpActivityType.AcitonTypeDailytask2;
        }
    }

    public class DailyTaskModel
    {
        public uint TaskId;
        public TaskType Type;
        public uint RewardId;
        public string TaskRewardDes;
        public string TaskName;
        public string TaskDes;
        public uint ActivityValue;
        public uint TargetValue;
        public uint CompleteValeu;
        public TaskStatus Statu;

		public void SetData(OperateActivityDataExModel data)
        {
            string[] BasicData = data.note.Split(',');

            // Only a note with exactly five comma-separated parts sets these fields, for example
            // "7,2,Name,Desc,10" gives TaskId 7, Type 2 and ActivityValue 10. Any other shape
            // leaves the earlier values in place.
            if (BasicData.Length == 5)
            {
                TaskId = System.UInt32.Parse(BasicData[0]);
                Type = (TaskType)System.UInt32.Parse(BasicData[1]);
                TaskName = BasicData[2];
                TaskDes = BasicData[3];
                ActivityValue = System.UInt32.Parse(BasicData[4]);
            }

            RewardId = data.rewardid;
            Statu = (TaskStatus)data.status;

            // For example, "3:20" gives a TargetValue of 20. A value without exactly one colon
            // leaves TargetValue unchanged.
            string[] tagetValue = data.target_value.Split(':');
            if (tagetValue.Length == 2)
            {
                TargetValue = System.UInt32.Parse(tagetValue[1]);
            }

            string[] completeValue = data.complete_value.Split(':');
            if (completeValue.Length == 2)
            {
                CompleteValeu = System.UInt32.Parse(completeValue[1]);
            }

            // The reward description is filled in asynchronously, so listeners should read
            // TaskRewardDes after RecvRewardDec is sent.
            if(Type == TaskType.LIVENESS_NUM)
            {
                ManagerBase<RewardManager, IRewardManager>.Instance.getReward(RewardId, GetRewardDataCallBack);
            }
        }   
        
        void GetRewardDataCallBack(RewardData item)
        {
            // If the reward list is empty, no description is built and no event is sent.
            if (item.rewardItems.Count > 0)
            {
                TaskRewardDes = LanguageManager.getValueEx((int)LangLabel.LL_LIVENESSTASK_GIVE) + item.rewardItem.amount + LanguageManager.getValueEx((int)LangLabel.LL_LIVENESSTASK_GIVE);
                EventSystem.SendEvent(Event_DailyTaskRevision.RecvRewardDec);
            }
        }
	}

}
