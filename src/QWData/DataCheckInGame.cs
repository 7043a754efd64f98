/*
 * Holds the state of the check-in game activity as a singleton data module: the activity type and
 * its model from DataOpActivity, begin and end times, check-in lists, history, price and purchase
 * limits. UpdateInfo selects the model by type, while the opActivityInfoModel getter falls back to
 * the gold, diamond and lottery check-in activities in turn when none is set. The status getter
 * derives the current phase from the stored times each time it is read.
 */
using System;
using System.Collections.Generic;
using QWLib;
using static QWLib.Utility;
using UnityEngine;

namespace QWData{
/// <summary>打卡游戏数据</summary>
public class DataCheckInGame : DataModule<DataCheckInGame>
{
    #region Functions

    /// <summary>更新信息</summary>
    public void UpdateInfo(OpActivityType type)
    {
        _opActivityType = type;
        // Find returns null when no activity of this type is in the list; the property getter then
        // tries its fallbacks.
        _opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == type);
    }

    #endregion

    #region Properties

    /// <summary>打卡活动类型</summary>
    private OpActivityType _opActivityType;
    public OpActivityType opActivityType
    {
        get { return _opActivityType; }
        set { _opActivityType = value; }
    }

    /// <summary>打卡活动模型</summary>
    public OpActivityInfoModel opActivityInfoModel
    {
        get
        {
            // The first match is cached, so with both gold and diamond activities present the gold
            // one is returned from then on.
            if (_opActivityInfoModel.IsNullOrDestroyed())
            {
                _opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.CheckInGameGold);
            }
            if (_opActivityInfoModel.IsNullOrDestroyed())
            {
                _opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.CheckInGameDiamond);
            }
            if (_opActivityInfoModel.IsNullOrDestroyed())
            {
                _opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.CheckInGameLottery);
            }
            return _opActivityInfoModel;
        }
    }
    private OpActivityInfoModel _opActivityInfoModel;

    /// <summary>活动状态</summary>
    private OpActivityStatusType _opActivityStatusType;
    public OpActivityStatusType opActivityStatusType
    {
        get
        {
            // Only Shelf and OnActivity are re-evaluated; any other status, including ActivityEnds
            // once reached, is returned unchanged until the setter writes a new value.
            if (_opActivityStatusType == OpActivityStatusType.Shelf || _opActivityStatusType == OpActivityStatusType.OnActivity)
            {
                var now = DateTime.Now;
                // Both bounds are exclusive: before the begin time, or exactly at either bound,
                // the status stays as it was.
                if (now > _beginTime && now < _endTime) //进行中
                {
                    _opActivityStatusType = OpActivityStatusType.OnActivity;
                }
                else if (now > _endTime) //结束
                {
                    _opActivityStatusType = OpActivityStatusType.ActivityEnds;
                }
            }
            return _opActivityStatusType;
        }
        set { _opActivityStatusType = value; }
    }

    /// <summary>打卡活动id</summary>
    public uint ActivityId
    {
        get
        {
            // Reads the backing field, not opActivityInfoModel, so no fallback lookup runs here
            // and 0 is returned until a model is cached.
            if (!_opActivityInfoModel.IsNullOrDestroyed())
                return _opActivityInfoModel.ActivityId;
            return 0;
        }
    }

    /// <summary>设置开始时间</summary>
    public void SetBeginTime(uint beginTime)
    {
        // The result is compared with DateTime.Now by the status getter.
        _beginTime = DateTimeTool.UnixTimestampToDateTime(beginTime);
    }
    /// <summary>开始时间</summary>
    private DateTime _beginTime;
    public string BeginTime
    {
        // Before SetBeginTime is called this shows the default DateTime value.
        get { return _beginTime.ToString("yyyy.MM.dd HH:mm:ss"); }
    }

    /// <summary>设置结束时间</summary>
    public void SetEndTime(uint endTime)
    {
        _endTime = DateTimeTool.UnixTimestampToDateTime(endTime);
    }
    /// <summary>结束时间</summary>
    private DateTime _endTime;
    public string EndTime
    {
        get { return _endTime.ToString("yyyy.MM.dd HH:mm:ss"); }
    }

    /// <summary>打卡数据列表(今日期数、奖池奖金)</summary>
    private List<CheckInModel> _checkInDataList = new List<CheckInModel>();
    public List<CheckInModel> CheckInDataList
    {
        // Returns the same list instance, so changes made by one caller are seen by every reader.
        get { return _checkInDataList;}
    }

    /// <summary>打卡历史(昨日收益、成功率、上个月总收益)</summary>
    private CheckInHistoryModel _checkInHistoryList;
    public CheckInHistoryModel CheckInHistoryList
    {
        get { return _checkInHistoryList; }
        set { _checkInHistoryList = value; }
    }

    /// <summary>购买价格(金币价格，钻石价格)</summary>
    private string _price;
    public string Price
    {
        get { return _price; }
        set { _price = value; }
    }

    /// <summary>购买次数上限集合</summary>
    private List<string> _maxTimes = new List<string>();
    public List<string> MaxTimes
    {
        get { return _maxTimes; }
    }

    /// <summary>我的报名期情况(期数、状态、报名时间)</summary>
    private string _signInTime;
    public string SignInTime
    {
        get { return _signInTime; }
        set { _signInTime = value; }
    }
    #endregion
}

}
