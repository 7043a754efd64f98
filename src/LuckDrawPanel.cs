/*
 * Runs a daily-task lottery wheel. Each reward slot in the panel gets a LotteryItem, and slots
 * already won are left off the wheel. A click sends a draw request, and the reply carries the
 * winning slot index. OnLotteryBtnClick fixes the starting slot in _initialIndex; OnRecvOpActiDo
 * turns that into a position in _rewardList (the unclaimed slots in wheel order) and a step count
 * in _stopIndex; PlayAnimation moves the highlight one slot per call until the count runs out.
 * Draw counts, activity values and the drawn list come from the shared DataDailyTaskRevision
 * instance, and SetData re-reads them to refresh the labels, mask and button.
 */
using DG.Tweening;
using QWData;
using QWLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幸运抽奖,每天任务改版
/// </summary>
public class LuckDrawPanel : QWMonoBehaviour
{
    /// <summary>
    /// 奖励List存放位置
    /// </summary>
    private List<LotteryItem> _itemList = new List<LotteryItem>();
    /// <summary>
    /// 开奖之前按奖励顺序排列的GameObject
    /// </summary>
    private List<LotteryItem> _rewardList = new List<LotteryItem>();
    /// <summary>
    /// 抽奖按钮
    /// </summary>
    private QWButton _lotteryBtn;
    /// <summary>
    /// 服务器返回的正确结果所对应的_itemList索引
    /// </summary>
    private int _initialIndex;
    /// <summary>
    /// 居中行为开始切换的具体数
    /// </summary>
    private int _stopIndex;
    /// <summary>
    /// 当前实时序号
    /// </summary>
    private int _realTimeIndex;
    /// <summary>
    /// 活跃度
    /// </summary>
    private QWText _nub;
    /// <summary>
    /// 还可抽取次数
    /// </summary>
    private QWText _promptText;
    /// <summary>
    /// 活跃度不足的遮罩
    /// </summary>
    private GameObject _mask;
    /// <summary>
    /// 帮助按钮
    /// </summary>
    private QWButton _helpBtn;
    protected override void OnInitView()
    {
        base.OnInitView();
        _itemList.Clear();
        _nub = _transform.FindChild <QWText>("LotteryBtn/Nub");
        _promptText = _transform.FindChild <QWText>("PromptText");
        _mask = _transform.FindChildObj("LotteryBtn/NotUsed");
        _helpBtn = _transform.FindChild<QWButton>("HelpBtn");
        for (int i = 0; i < QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RewardList.Count; i++)
        {
            // Slot objects are named from Select1, so reward i maps to Select{i+1}.
            _itemList.Add(_transform.FindChildObj(string.Format("LotteryPanel/Select{0}",i + 1)).AddComponent<LotteryItem>());
        }
        _lotteryBtn = _transform.FindChild<QWButton>("LotteryBtn");
    }
    protected override void onStart()
    {
        base.onStart();
        SetChildren();
        SetData();
    }
    /// <summary>
    /// 设置各种显示
    /// </summary>
    private void SetData()
    {
        _promptText.text = string.Format(QWLib.LanguageManager.getValueEx(10520005), QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws);
        _nub.text = QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue + "/" + QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue;
        // The mask also covers the zero-draws case, but the button checks activity only;
        // OnLotteryBtnClick guards against zero draws.
        _mask.SetActive(QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws == 0 || QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue > QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue);
        _lotteryBtn.SetEnable(QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue <= QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue);
    }
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _lotteryBtn.onClickFunc = OnLotteryBtnClick;
        _helpBtn.onClickFunc = OnHelpBtnClick;
        // The draw result comes back through this event, so the spin starts in OnRecvOpActiDo and
        // not in the click handler.
        Register(QWData.Event_DailyTaskRevision.RecvOpActiDo, OnRecvOpActiDo);
    }
    /// <summary>
    /// 帮助按钮
    /// </summary>
    private void OnHelpBtnClick()
    {
        WindowManager.AddWindow<GeneralHelpWindow>(CreateWinMode.KeepCurWin, true, true, 10520009);
    }
    /// <summary>
    /// 抽奖操作回包
    /// </summary>
    /// <param name="nEvent"></param>
    /// <param name="param"></param>
    private void OnRecvOpActiDo(int nEvent, object param)
    {
        int nIndex;
        nIndex = (int)param;
        _rewardList.Clear();
        // The wheel is rebuilt before the start is located so that RealTimeIndex values match the
        // slots still unclaimed; GetRealTimeIndex then maps the _initialIndex chosen on click to a
        // wheel position.
        GetRewardArr();
        GetRealTimeIndex();
        // Integer division picks the number of whole laps that fit in 40 steps: 10 items give 4
        // laps of 40 steps, and 7 items give 5 laps of 35.
        int coefficient = 40 / _rewardList.Count;
        // A target with a lower slot number lies behind the start, so the gap is taken off the
        // laps. Example with nothing won, 10 items, start 5 and target 2: 40 - (5 - 2) = 37 steps.
        if (nIndex < _rewardList[_realTimeIndex].RealIndex)
        {
            _stopIndex = coefficient * _rewardList.Count - (_rewardList[_realTimeIndex].RealTimeIndex - _itemList[nIndex].RealTimeIndex);
        }
        else
        {
            // Target is at or ahead of the start, counted in wheel positions too. Example: start
            // at wheel 3, target at wheel 7, 10 items gives 40 + 7 - 3 = 44 steps.
            _stopIndex = coefficient * _rewardList.Count + _itemList[nIndex].RealTimeIndex - _rewardList[_realTimeIndex].RealTimeIndex;
        }
        PlayAnimation();
        SetData();
        // Locked after SetData, which could otherwise re-enable the button mid-spin; PlayAnimation
        // unlocks it when the wheel lands.
        _mask.SetActive(true);
        _lotteryBtn.SetEnable(false);
    }
    /// <summary>
    /// 点击抽奖按钮
    /// </summary>
    private void OnLotteryBtnClick()
    {
        if (QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws == 0)
        {
            return;
        }
        // Won slots are marked before the start is chosen so that GetInitialIndex skips them.
        for (int i = 0; i < QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count; i++)
        {
            _itemList[QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList[i]].SetStatu();
        }
        if (QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count != 0)
        {
            GetInitialIndex();
        }
        else
        {
            _initialIndex = 0;
        }
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].SetSelectFalse();
        }

        QWLib.ActivityMgrBase<DailyTaskRevisionManager, IDailyTaskRevisionManager>.Instance.ReqOpActiDo(string.Empty);
    }
    /// <summary>
    /// 执行转圈动画
    /// </summary>
    private void PlayAnimation()
    {
        // Takes one step per call and reschedules itself 0.05 s later, so 37 steps take about 1.85
        // s.
        if (_stopIndex > 0)
        {
            _stopIndex--;
            _rewardList[_realTimeIndex].SetSelectTrue();
            _realTimeIndex++;
            if (_realTimeIndex == _rewardList.Count)
            {
                _realTimeIndex -= _rewardList.Count;
            }
            // Invoke finds the method by its name string, so renaming PlayAnimation would stop the
            // spin after one step.
            base.Invoke("PlayAnimation",0.05f);
        }
        else
        {
            _rewardList[_realTimeIndex].SetSelected();
            // Unlocks from the updated draw count and activity; with no draws left, both stay
            // locked.
            if (QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NumberOfDraws > 0)
            {
                _mask.SetActive(QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue > QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue);
                _lotteryBtn.SetEnable(QWData.DataActivityBase<DataDailyTaskRevision>.Instance.NeedActiveValue <= QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RemainingActiveValue);
            }
            else
            {
                _mask.SetActive(true);
                _lotteryBtn.SetEnable(false);
            }
            // Language entry 2126 followed by the landing item's award label.
            QWLib.ManagerBase<QWLib.TipsManager, ITipsManager>.Instance.CreateToast(QWLib.LanguageManager.getValueEx(2126) + _rewardList[_realTimeIndex]._awardText.text);
        }
    }
    /// <summary>
    /// 设置奖励数据和状态
    /// </summary>
    public void SetChildren()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].SetData(QWData.DataActivityBase<DataDailyTaskRevision>.Instance.RewardList[i]);
            _itemList[i].SetRealIndex(i);
        }
        for (int i = 0; i < QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count; i++)
        {
            _itemList[QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList[i]].SetStatu();
            if (QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList[i] < _stopIndex)
            {
                _stopIndex--;
            }
        }
        _rewardList.Clear();
        // With no draws, every slot is on the wheel, RealTimeIndex equals slot position, and
        // _initialIndex keeps its current value.
        if (QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count > 0)
        {
            GetRewardArr();
            GetInitialIndex();
        }
        else
        {
            for (int i = 0; i < _itemList.Count; i++)
            {
                _rewardList.Add(_itemList[i]);
            }
            for (int i = 0; i < _rewardList.Count; i++)
            {
                _rewardList[i].RealTimeIndex = i;
            }
        }
    }
    /// <summary>
    /// 得到幸运奖库并记录每个item的index
    /// </summary>
    private void GetRewardArr()
    {
        // Appends, so callers clear _rewardList first; slot order is kept, so wheel order matches
        // slot order.
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (!_itemList[i].IsGet)
            {
                _rewardList.Add(_itemList[i]);
            }
        }
        // With slots 0 to 9 and slots 2 and 5 won, slot 6 gets wheel position 4.
        for (int i = 0; i < _rewardList.Count; i++)
        {
            _rewardList[i].RealTimeIndex = i;
        }
    }
    /// <summary>
    /// 得到正确结果对应的真实序号
    /// </summary>
    private void GetInitialIndex()
    {
        int nTemp;
        // Starts one past the last drawn slot, wraps at 10 and skips won slots. Example: a last
        // drawn slot of 9 gives 0, and if slot 0 is won the result is 1.
        nTemp = QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList[QWData.DataActivityBase<DataDailyTaskRevision>.Instance.DrawList.Count - 1] + 1;
        if (nTemp == 10)
        {
            nTemp = 0;
        }
        while (_itemList[nTemp].IsGet)
        {
            nTemp++;
            if (nTemp == 10)
            {
                nTemp = 0;
            }
        }
        _initialIndex = nTemp;
    }
    /// <summary>
    /// 得到转动次数且初始位置
    /// </summary>
    private void GetRealTimeIndex()
    {
        // If no wheel entry has a RealIndex equal to _initialIndex, _realTimeIndex keeps its
        // previous value.
        for (int i = 0; i < _rewardList.Count; i++)
        {
            if (_rewardList[i].RealIndex == _initialIndex)
            {
                _realTimeIndex = i;//此时i为_initialIndex对应的索引
            }
        }
    }
}
