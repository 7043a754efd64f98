/*
 * Base view for one check-in day entry in a Unity UI. On init it looks up child widgets by path
 * and sets a default state where only the end marker shows. It then wires the check-in button and
 * three check-in events to virtual handlers that subclasses override. CheckState maps a user state
 * to a language id and writes the localized text into the state label. The protected fields hold
 * widgets and the current period, which subclasses fill and read.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class CheckInDay : QWMonoBehaviour
{
    #region Control

    protected QWText _purchased;
    protected QWText _number;
    protected QWText _period;

    #endregion

    protected QWText _stateLabel;

    protected GameObject _stateGameObject;
    /// <summary>
    /// Last language id chosen by CheckState, starting at 0; a state the switch does not list
    /// leaves it unchanged, so the label shows the previous id's text.
    /// </summary>
    protected int _languageId;

    protected QWButton _checkInBtn;
    protected GameObject _checkedInBtn;

    protected int _curPeriod;
    protected GameObject _end;

    protected override void OnInitView()
    {
        base.OnInitView();

        _stateLabel = transform.FindChild<QWText>("Enroll/QWText");
        _checkedInBtn = transform.FindChildObj("BuyAfter");
        _checkInBtn = transform.FindChild<QWButton>("Buy");
        _stateGameObject = transform.FindChildObj("Enroll");
        _purchased = transform.FindChild<QWText>("Purchased");
        _end = transform.FindChildObj("End");
        _languageId = 0;

        // Until event data arrives, the state block and both buttons stay hidden and only the end
        // marker shows.
        _stateGameObject.SetActive(false);
        _checkInBtn.gameObject.SetActive(false);
        _checkedInBtn.SetActive(false);
        _end.SetActive(true);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _checkInBtn.onClickFunc = OnCheckInBtnClick;

        // All three check-in events are routed to OnRecvOpActiDetial, so each one refreshes the
        // whole view.
        Register(Event_CheckInGame.RecvOpActiDetial, OnRecvOpActiDetial);
        Register(Event_CheckInGame.RecvOpActiDo, OnRecvOpActiDetial);
        Register(Event_CheckInGame.RecvOpActiNotice, OnRecvOpActiDetial);
    }

    protected virtual void OnRecvOpActiDo(int nEvent, object param)
    {

    }

    protected virtual void OnRecvOpActiDetial(int nEvent, object param) { }

    protected virtual void OnCheckInBtnClick() { }

    protected override void onStart()
    {
        base.onStart();
    }

    protected void CheckState(StateUserItem state)
    {
        switch (state)
        {
            case StateUserItem.UserWaitingSignIn:
                _languageId = 10540002;
                break;
            case StateUserItem.UserWaitReward:
                _languageId = 10540004;
                break;
            case StateUserItem.UserSignIn:
                _languageId = 10540003;
                break;
            case StateUserItem.UserReward:
                _languageId = 10540005;
                break;
            case StateUserItem.UserSignUp:
                _languageId = 10540001;
                break;
            case StateUserItem.UserExpire:
                _languageId = 10540007;
                break;
            case StateUserItem.None:
                _languageId = 10540006;
                break;
        }

        _stateLabel.text = LanguageManager.getValueEx(_languageId);
    }
}
