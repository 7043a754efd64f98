/*
 * Holds client state for the points-draw activity: the cached activity record, target and progress
 * values, points, gears and per-gear scores. GearInformationModel.SetGearInfo fills one gear from
 * a server record. It also appends that gear's condition to the GearScore list on the
 * DataPointsDraw singleton, one entry per call. That list is never cleared here, so calling
 * SetGearInfo again adds duplicate scores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QWData
{
    //points draw
    public class DataPointsDraw : DataModule<DataPointsDraw>
    {
        //type
        OpActivityType _opActivityType = OpActivityType.PointsDraw;
        public OpActivityType opActivityType { get { return _opActivityType; } }

        //opActivityInfoModel
        OpActivityInfoModel _opActivityInfoModel;
        public OpActivityInfoModel opActivityInfoModel
        {
            get
            {
                // Find returns null when no PointsDraw activity exists, so the lookup is tried
                // again on the next read.
                if (_opActivityInfoModel.IsNullOrDestroyed())
                    _opActivityInfoModel = DataOpActivity.Instance.OpActivityList.Find(o => o.Type == OpActivityType.PointsDraw);
                return _opActivityInfoModel;
            }
        }

        //activity id
        public uint ActivityId
        {
            get
            {
                // This reads the field, not the opActivityInfoModel property, so ActivityId stays
                // 0 until that property has been read once.
                if(!_opActivityInfoModel.IsNullOrDestroyed()) return _opActivityInfoModel.ActivityId;
                return 0;
            }
        }

        //status
        public OpActivityStatusType opAcitvityStatus { get; set; }

        //target fish id
        public uint TargetFishId { get; set; }

        //target number
        public float TargetNumber { get; set; }

        //current number
        public float CurrentNumber { get; set; }

        //current point
        public long CurrentPoint { get; set; }

        //current gear
        public int CurrentGear { get; set; }

        //gear info
        List<GearInformationModel> _gearInfo = new List<GearInformationModel>();
        public List<GearInformationModel> GearInfo { get { return _gearInfo; } }

        //score
        public List<float> GearScore = new List<float>();

        //select gear
        public int CurrentSelectGear { get; set; }
    }

    //gear information
    public class GearInformationModel
    {
        public bool IsSelect;
        public ToggleGroup toggleGroup;

        //gear
        uint _gear;
        public uint Gear { get { return _gear; } }
        //gear name
        string _gearName;
        public string GearName { get { return _gearName; } }
        //status
        uint _status;
        public uint Status { get { return _status; } }
        //condition
        uint _condition;
        public uint Condition { get { return _condition; } }
        //reward list
        List<PointsDrawRewardModel> _rewardList = new List<PointsDrawRewardModel>();
        public List<PointsDrawRewardModel> RewardList { get { return _rewardList; } }

        public void SetGearInfo(OperateActivityDataExModel data)
        {
            _gear = data.postion;
            _gearName = data.note;
            _status = data.status;
            _condition = data.rewardid;

            // complete_value holds comma-separated reward ids: "101,102" yields two rewards, 101
            // and 102. uint.Parse throws on an empty entry, such as one left by a trailing comma,
            // or on a non-number.
            string[] idList = data.complete_value.Split(',');

            // Only this gear's reward list is reset. The shared GearScore list keeps growing.
            _rewardList.Clear();

            // The uint condition is stored as a float score.
            DataModule<DataPointsDraw>.Instance.GearScore.Add(_condition);

            for (int i = 0; i < idList.Length; i++)
            {
                PointsDrawRewardModel rewardData = new PointsDrawRewardModel();
                rewardData.RewardId = uint.Parse(idList[i]);

                _rewardList.Add(rewardData);
            }
        }
    }

    //points draw reward model
    public class PointsDrawRewardModel
    {
        //reward id
        uint _rewardId;
        public uint RewardId
        {
            get { return _rewardId; }
            set { _rewardId = value; }
        }
    }

    public class DoResultModel
    {
        public uint Result;
        public uint SelectNumber;

        public List<uint> RewardList = new List<uint>();
    }
}
