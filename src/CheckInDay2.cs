/*
 * Shows one day's panel of the check-in activity, using the entry at index Day in
 * DataCheckInGame's shared CheckInDataList. Each refresh resets visibility, then chooses the end
 * view or fills the text fields. It also chooses which of the check-in, checked-in and UnBuy
 * controls to show from the user state and the current time. A click on check-in sends a request
 * built from the period stored by the last refresh.
 */
using QWData;
using QWLib;
using static QWLib.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;


public class CheckInDay2 : CheckInDay
{
    /// <summary>
    /// Index into CheckInDataList, and also the value the entry's ActivityStage is matched against.
    /// </summary>
    public int Day = 0;
    private QWText _time = null;
    private QWText _profit = null;
    private QWButton _unBuy = null;
    private QWText _profitTip = null;
    protected override void OnInitView()
    {
        base.OnInitView();
        _profit = transform.FindChild<QWText>("Profit");
        _period = transform.FindChild<QWText>("People/Text");
        _number = transform.FindChild<QWText>("People/NubLabel");
        _profitTip = transform.FindChild<QWText>("Profit/QWText");
        _time = transform.FindChild<QWText>("Time");
        _unBuy = transform.FindChild<QWButton>("UnBuy");
        _profit.gameObject.SetActive(false); 
        _unBuy.gameObject.SetActive(false);
    }
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }


    protected override void OnCheckInBtnClick()
    {
        // Uses the period saved by the last refresh, so period 7 sends "7,0".
        CheckInGameManager.Instance.ReqOpActiDo(_curPeriod + ",0");
    }


    protected override void OnRecvOpActiDetial(int nEvent, object param)
    {
        // Every refresh first restores default visibility so later branches only hide what does
        // not apply; a null or destroyed entry stops here with those defaults.
        _stateGameObject.SetActive(true);
        _checkInBtn.gameObject.SetActive(true);
        _checkedInBtn.SetActive(true);
        _unBuy.gameObject.SetActive(false);
        List<CheckInModel> CheckInDataList = DataCheckInGame.Instance.CheckInDataList;
        if (CheckInDataList[Day].IsNullOrDestroyed()) return;
        var model = CheckInDataList[Day];

        //活动阶段
        if (model.ActivityStage == StateItem.End)
        {
            _end.SetActive(true);
            _stateGameObject.SetActive(false);
            _checkInBtn.gameObject.SetActive(false);
            _checkedInBtn.SetActive(false);
            _profit.gameObject.SetActive(false);
            return;
        }
        _end.SetActive(false);
        // If the stage is not the StateItem that EnumTool yields for Day, only the reset above
        // applies.
        if (model.ActivityStage != EnumTool.GetEnumValue<StateItem>(Day, StateItem.Unknow)) return;

        //Object info
        _profit.gameObject.SetActive(true);
        _number.text = model.Number + string.Empty;
        _period.text = string.Format(LanguageManager.getValueEx("10540016"), model.Period);
        _time.text = model.OpenTime + string.Empty;
        _profit.text = string.Empty;
        _purchased.text = string.Format(LanguageManager.getValueEx(10540056), model.BoughtTime + LanguageManager.getValueEx("2140"));
        _curPeriod = model.Period;

        // After CheckState, the tip uses text 10540022 only for a user reward during the reward
        // stage, else 10540021; Profit is divided by 100, so 500 shows as 5%.
        CheckState(model.UserState);

        //If it's profit opening
        if (model.UserState == StateUserItem.UserReward && model.ActivityStage == StateItem.Reward)
            _profitTip.text = string.Format(LanguageManager.getValueEx(10540022), model.Profit / 100 + "%");
        else _profitTip.text = string.Format(LanguageManager.getValueEx(10540021), model.Profit / 100 + "%");

        // These states, including the default value, show the check-in button; UnBuy shows only
        // when now is before BeginTime or after EndTime, and stays hidden if now equals either
        // bound.
        if (model.UserState == StateUserItem.UserWaitingSignIn || model.UserState == StateUserItem.UserWaitReward
            || model.UserState == default(StateUserItem) || model.UserState == StateUserItem.UserExpire)
        {
            _checkInBtn.gameObject.SetActive(true);
            _checkedInBtn.SetActive(false);
            DateTime now = DateTime.Now;
            if (now > model.BeginTime && now < model.EndTime) _unBuy.gameObject.SetActive(false);
            else if (now < model.BeginTime || now > model.EndTime) _unBuy.gameObject.SetActive(true);
        }
        else if (model.UserState == StateUserItem.UserSignIn || model.UserState == StateUserItem.UserReward)
        {
            _checkInBtn.gameObject.SetActive(false);
            _checkedInBtn.SetActive(true);
        }

        //If it's closed
        if (model.BoardState == 0)
        {
            // A BoardState of 0 hides the state group for users waiting to sign in or waiting for
            // a reward, and shows it otherwise.
            if (model.UserState == StateUserItem.UserWaitingSignIn || model.UserState == StateUserItem.UserWaitReward)
                _stateGameObject.SetActive(false);
            else _stateGameObject.SetActive(true);
        }
    }
    protected override void onStart()
    {
        base.onStart();
    }
}
