/*
 * Builds the check-in activity window, with Day1 to Day3 panels, a dark variant of each, and gold,
 * diamond and lottery toggles. Setup finds the objects, hides the toggles, attaches red dot
 * receivers and shows every panel. Both check-in events then run one handler that chooses, for
 * Day2 and Day3, between the normal and the dark panel. On start, a toggle appears only if its
 * activity type is in OpActivityList. The first one found, in gold, diamond, lottery order, is
 * switched on.
 */
using System;
using System.Collections.Generic;
using QWData;
using UnityEngine;
using UnityEngine.UI;
using QWLib;

public class CheckInGameWindow : WindowBase
{
    private GameObject _day1;
    private GameObject _day2;
    private GameObject _day3;

    private GameObject _day1Black = null;
    private GameObject _day2Black = null;
    private GameObject _day3Black = null;


    /// <summary>
    /// Order matters: indices 0 and 1 hold the Day2 and Day3 panels, and indices 2 and 3 their dark
    /// versions, so list entry i maps to _list[i - 1] and _list[i + 1].
    /// </summary>
    private List<GameObject> _list = new List<GameObject>();

    private QWButton _helpBtn = null;
    private QWButton _recordBtn = null;
    private CheckInToggleCell _goldToggle = null;
    private CheckInToggleCell _lotteryToggle = null;
    private CheckInToggleCell _diamondToggle = null;

    protected override void OnInitView()
    {
        base.OnInitView();
        _recordBtn = _window.FindChild<QWButton>("ToggleList/Record");
        _helpBtn = _window.FindChild<QWButton>("ToggleList/Help");

        _day1 = _window.FindChildObj("ArenaRooms/RoomList/Day1");
        _day2 = _window.FindChildObj("ArenaRooms/RoomList/Day2");
        _day3 = _window.FindChildObj("ArenaRooms/RoomList/Day3");

        _day1Black = _window.FindChildObj("ArenaRooms/RoomList/Day1black");
        _day2Black = _window.FindChildObj("ArenaRooms/RoomList/Day2black");
        _day3Black = _window.FindChildObj("ArenaRooms/RoomList/Day3black");

        _goldToggle = _window.FindChild<CheckInToggleCell>("ToggleList/Viewport/Content/ToggGold");
        _lotteryToggle = _window.FindChild<CheckInToggleCell>("ToggleList/Viewport/Content/ToggLottery");
        _diamondToggle = _window.FindChild<CheckInToggleCell>("ToggleList/Viewport/Content/ToggDiamonds");

        _list.Add(_day2);
        _list.Add(_day3);
        _list.Add(_day2Black);
        _list.Add(_day3Black);

        _goldToggle.gameObject.SetActive(false);
        _diamondToggle.gameObject.SetActive(false);
        _lotteryToggle.gameObject.SetActive(false);

        // Each receiver is parented to its toggle's transform in the Activity red dot group.
        var r = RedDotManager.Instance.CreateRecver(RedDotType.CheckInGameGold, _goldToggle.transform, RedDotGroup.Activity);
        var d = RedDotManager.Instance.CreateRecver(RedDotType.CheckInGameDiamond, _diamondToggle.transform, RedDotGroup.Activity);
        var l = RedDotManager.Instance.CreateRecver(RedDotType.CheckInGameLottery, _lotteryToggle.transform, RedDotGroup.Activity);

        InitList();
    }
    /// <summary>
    /// Until data arrives, Day1 shows without its dark panel, while both the normal and dark Day2
    /// and Day3 panels are active.
    /// </summary>
    private void InitList()
    {
        _day1.SetActive(true);
        _day1Black.SetActive(false);
        for (int i = 0; i < _list.Count; i++)
        {
            _list[i].SetActive(true);
        }
    }
    //Regist the listenning
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _helpBtn.onClickFunc = OnHelpBtnClick;
        _recordBtn.onClickFunc = OnRecordBtnClick;
        Register(Event_CheckInGame.RecvOpActiDetial, OnRecvOpActiDetial);
        // A check-in reply triggers the same refresh as a detail reply.
        Register(Event_CheckInGame.RecvOpActiDo, OnRecvOpActiDetial);
    }

    private void OnRecordBtnClick()
    {
        WindowManager.AddSubWindow<CheckInRecordWindow>(true, true, null);
    }
    private void OnHelpBtnClick()
    {
        WindowManager.AddSubWindow<CheckInHelpWindow>(true, true, null);
    }

    //UI showing 
    private void OnRecvOpActiDetial(int nEvent, object param)
    {
        // Entry 0 is skipped, so Day1 keeps its initial look. Entry 1 toggles _day2 against
        // _day2Black, and entry 2 toggles _day3 against _day3Black. An ended entry or a nonzero
        // BoardState shows the normal panel and hides the dark one. Any other state does the
        // reverse.
        List<CheckInModel> CheckInDataList = DataCheckInGame.Instance.CheckInDataList;
        for (int i = 0; i < CheckInDataList.Count; i++)
        {
            if (i == 0)
            {
                continue;
            }
            if (CheckInDataList[i].ActivityStage == StateItem.End || CheckInDataList[i].BoardState != 0)
            {
                _list[i - 1].SetActive(true);
                _list[i + 1].SetActive(false);
            }
            else
            {
                _list[i - 1].SetActive(false);
                _list[i + 1].SetActive(true);
            }
        }
    }
    protected override void onStart()
    {
        base.onStart();
        // Cleared by the first activity found, so later toggles are shown but left off; with gold
        // absent and diamond present, diamond is selected.
        bool selectFirst = true;

        var model = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.CheckInGameGold);
        if (!model.IsNullOrDestroyed())
        {
            _goldToggle.gameObject.SetActive(true);
            _goldToggle.SetTag(OpActivityType.CheckInGameGold);
            //Gold is on first
            if (selectFirst)
            {
                _goldToggle.GetComponent<Toggle>().isOn = true;
                selectFirst = false;
            }
        }

        var model4 = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.CheckInGameDiamond);
        if (!model4.IsNullOrDestroyed())
        {
            _diamondToggle.gameObject.SetActive(true);
            _diamondToggle.SetTag(OpActivityType.CheckInGameDiamond);
            //If no gold, diamond is on
            if (selectFirst)
            {
                _diamondToggle.GetComponent<Toggle>().isOn = true;
                selectFirst = false;
            }
        }

        var model5 = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.CheckInGameLottery);
        if (!model5.IsNullOrDestroyed())
        {
            _lotteryToggle.gameObject.SetActive(true);
            _lotteryToggle.SetTag(OpActivityType.CheckInGameLottery);
            if (selectFirst)
            {
                _lotteryToggle.GetComponent<Toggle>().isOn = true;
                selectFirst = false;
            }
        }
    }



}
