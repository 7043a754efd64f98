/*
 * Plain data holders for a check-in game. CheckInModel holds one period's board, pool, sign-up and
 * personal state. CheckInHistoryModel holds the history totals and a list of per-period rows.
 * BuyModel holds the price, count and period of one entry. The only logic is turning Unix
 * timestamps into DateTime values for the period's begin and end times.
 */
using System;
using QWLib;
using static QWLib.Utility;
namespace QWData{

/// <summary>打卡数据</summary>
 public class CheckInModel
{
    /// <summary>期数</summary>
    private int _period;
    /// <summary>活动期数都状态（仅期数）</summary>
    private StateItem _activityStage;
    /// <summary>到期开启</summary>
    private string _openTime;
    /// <summary>开启时间</summary>
    private DateTime _beginTime;
    /// <summary>结束时间</summary>
    private DateTime _endTime;
    /// <summary>面板显示状态(已开启未打卡0、已开启已打卡1、未开启报名2、到期开启3)</summary>
    private uint _boardState;
    /// <summary>奖金池金币</summary>
    private uint _pool;
    /// <summary>报名人数</summary>
    private uint _number;
    /// <summary>购买人购买次数上限</summary>
    private uint _boughtTime;
    /// <summary>我的购买次数</summary>
    private uint _buyTime;
    /// <summary>我的盈利情况（盈亏金币）可为负数</summary>
    private int _profit;
    /// <summary>个人状态(0未报名 1报名成功 2获得收益 3血本无归)</summary>
    private StateUserItem _userState;
    /// <summary>报名费用</summary>
    private uint _price;
    /// <param name="beginTime">开启时间</param>
    public void SetBeginTime(long beginTime){
        // The timestamp is converted once, when it is set. BeginTime has no setter, so this is the
        // only way to change it; until it is called, the value stays default(DateTime).
        _beginTime = DateTimeTool.UnixTimestampToDateTime(beginTime);
    }
    /// <param name="endTime">结束时间</param>
    public void SetEndTime(long endTime){
        // Works like SetBeginTime: the only path to EndTime, which stays default(DateTime) until
        // this is called.
        _endTime = DateTimeTool.UnixTimestampToDateTime(endTime);
    }

    public int Period
    {
        get { return _period; }
        set { _period = value; }
    }

    public StateItem ActivityStage
    {
        get { return _activityStage; }
        set { _activityStage = value; }
    }

    public string OpenTime
    {
        get { return _openTime; }
        set { _openTime = value; }
    }

    /// <summary>
    /// Read-only here; fill it through SetBeginTime with a Unix timestamp.
    /// </summary>
    public DateTime BeginTime
    {
        get { return _beginTime; }
    }

    public DateTime EndTime
    {
        get { return _endTime; }
    }

    /// <summary>
    /// The raw code is stored without a check, so values outside the listed states 0 to 3 pass
    /// through unchanged.
    /// </summary>
    public uint BoardState
    {
        get { return _boardState; }
        set { _boardState = value; }
    }

    public uint Pool
    {
        get { return _pool; }
        set { _pool = value; }
    }

    public uint Number
    {
        get { return _number; }
        set { _number = value; }
    }

    public uint BoughtTime
    {
        get { return _boughtTime; }
        set { _boughtTime = value; }
    }

    public uint BuyTime
    {
        get { return _buyTime; }
        set { _buyTime = value; }
    }

    /// <summary>
    /// Signed, unlike the other counters, because the field comment allows a loss to be negative.
    /// </summary>
    public int Profit
    {
        get { return _profit; }
        set { _profit = value; }
    }

    public StateUserItem UserState
    {
        get { return _userState; }
        set { _userState = value; }
    }

    public uint Price
    {
        get { return _price; }
        set { _price = value; }
    }
}


/// <summary>今日打卡历史数据</summary>
 public class CheckInHistoryModel
{
    /// <summary>总投入金币</summary>
    private string _totalInput;
    /// <summary>总收获金币</summary>
    private string _totalGain;
    /// <summary>成功次数</summary>
    private string _successTimes;
    /// <summary>打卡历史每期信息(期数、报名人数、报名费、收获金币、盈亏比)</summary>
    private System.Collections.Generic.List<CheckInHistoryItemModel> _checkInHistoryItemList = new System.Collections.Generic.List<CheckInHistoryItemModel>();

    /// <summary>
    /// The history totals are strings, so no arithmetic happens on them in this class.
    /// </summary>
    public string TotalInput
    {
        get { return _totalInput; }
        set { _totalInput = value; }
    }

    public string TotalGain
    {
        get { return _totalGain; }
        set { _totalGain = value; }
    }

    public string SuccessTimes
    {
        get { return _successTimes; }
        set { _successTimes = value; }
    }

    /// <summary>
    /// Getter only. The list is created with the object and never replaced, so callers add or clear
    /// rows in place, and every reader sees that same instance.
    /// </summary>
    public System.Collections.Generic.List<CheckInHistoryItemModel> CheckInHistoryItemList
    {
        get { return _checkInHistoryItemList; }
    }
}


/// <summary>参与打卡游戏</summary>
 public class BuyModel
{
    /// <summary>报名价格（消费金币）</summary>
    private uint _price;
    /// <summary>购买次数</summary>
    private uint _buyTimes;
    /// <summary>期数</summary>
    private int _period;

    public uint Price
    {
        get { return _price; }
        set { _price = value; }
    }

    public uint BuyTimes
    {
        get { return _buyTimes; }
        set { _buyTimes = value; }
    }

    /// <summary>
    /// An int, the same type as CheckInModel.Period, so the two compare without a cast.
    /// </summary>
    public int Period
    {
        get { return _period; }
        set { _period = value; }
    }
}


/// <summary>今日打卡历史每期信息</summary>
 public class CheckInHistoryItemModel
{
    /// ** 期 */
    public string period;
    /// ** 人报名 */
    public string boughtNumber;
    /// ** 费用 ** */
    public string signUpCost;
    /// ** 金币 */
    public string profit;
    /// ** 盈亏状态 */
    public uint profitState;
    /// ** 盈亏比*/
    public string profitRate;
}

}
