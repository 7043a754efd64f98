/*
 * Main points-draw window. It lists gear toggles and the rewards of the viewed gear, plus a score
 * slider and a lottery button. `onStart` picks the starting gear from the window data, marks it
 * selected in the shared gear models and builds both tables. After that, every SelectGrap event,
 * from a toggle cell or from the lottery button, sets `_gear`, reloads the reward table and
 * redraws the score and button text. The lottery button opens the flop window only when the viewed
 * gear equals `CurrentGear`.
 */
using UnityEngine;
using QWLib;
using QWData;
using UnityEngine.UI;

public class PointsDrawWindow : WindowBase
{
    private UITable _table;
    private QWButton _btnLottery;
    private QWButton _btnHelp;
    /// <summary>
    /// The gear index currently shown; it also indexes `GearInfo` and `GearScore`.
    /// </summary>
    private int _gear;
    private Slider _slider;
    private QWText _score;
    private QWText _btnText;
    private UITable _toggleTable;
    private ToggleGroup _toggleGroup;


    protected override void OnInitView()
    {
        base.OnInitView();
        _table = _window.FindChild<UITable>("TableList/Viewport/Content");
        _btnLottery = _window.FindChild<QWButton>("Bottom/BtnEnter");
        _btnHelp = _window.FindChild<QWButton>("btnHelp");
        _slider = _window.FindChild<Slider>("Bottom/Level");
        _score = _window.FindChild<QWText>("Bottom/Level/content");
        _btnText = _window.FindChild<QWText>("Bottom/BtnEnter/Text");
        _toggleTable = _window.FindChild<UITable>("ToggleList/Viewport/Content");
        // The toggle table's content object also holds the `ToggleGroup`, which `onStart` hands to
        // every gear model.
        _toggleGroup = _window.FindChild<ToggleGroup>("ToggleList/Viewport/Content");
        _toggleTable.SetItemPrefab("UIItem/PointsDrawToggleCell", "cell");
        _table.SetItemPrefab("UIItem/PointsDrawItem", "cell");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnLottery.onClickFunc = OnBtnLotteryClick;
        _btnHelp.onClickFunc = OnBtnHelpClick;
        Register(Event_PointsDraw.SelectGrap, RefreshReward);
    }

    private void OnBtnHelpClick()
    {
        WindowManager.AddWindow<PointsDrawHelpWindow>();
    }

    void OnBtnLotteryClick()
    {
        // If another gear is being viewed, the first click only jumps the view back to
        // `CurrentGear` through the event. A second click then opens the draw.
        if (_gear != DataModule<DataPointsDraw>.Instance.CurrentGear)
        {
            EventSystem.SendEvent(Event_PointsDraw.SelectGrap, DataModule<DataPointsDraw>.Instance.CurrentGear);
        }
        else
            WindowManager.AddWindow<PointsDrawFlopWindow>(CreateWinMode.CloseCurWin);
    }


    void RefreshReward( int nEvent,  object param)
    {
        // The parameter is the gear index sent by a toggle cell or by the lottery button.
        _gear = (int)param;
        _table.ShowTable(DataModule<DataPointsDraw>.Instance.GearInfo[_gear].RewardList.ToArray());
        SetInformation(_gear);
    }
    //刷新条目显示
    void SetInformation(int index)
    {
        // The button text key depends on whether the viewed gear is the current one; that is the
        // same condition the lottery click checks.
        if (index == DataModule<DataPointsDraw>.Instance.CurrentGear)
        {
            _btnText.text = LanguageManager.getValueEx(10570002);
        }
        else
            _btnText.text = LanguageManager.getValueEx(10570001);

        // Reaching the last gear's score shows "MAX". For example, with GearScore [100,200,300],
        // CurrentPoint 350 and index 1, the text is "MAX/200".
        if (DataModule<DataPointsDraw>.Instance.CurrentPoint >= DataModule<DataPointsDraw>.Instance.GearScore[DataModule<DataPointsDraw>.Instance.GearScore.Count - 1])
        {
            _score.text = "MAX" + "/" + DataModule<DataPointsDraw>.Instance.GearScore[index];
        }
        else
        {
            _score.text = DataModule<DataPointsDraw>.Instance.CurrentPoint + "/" + DataModule<DataPointsDraw>.Instance.GearScore[index];
        }
        // The fill is the points divided by the viewed gear's threshold.
        _slider.value = DataModule<DataPointsDraw>.Instance.CurrentPoint / DataModule<DataPointsDraw>.Instance.GearScore[index];
    }

    protected override void onStart()
    {
        base.onStart();
        if(_data != null)
        {
            // Window data, when given, must be a boxed int gear index; otherwise `_gear` keeps its
            // current value.
            _gear = (int)_data;
        }
        SetInformation(_gear);
        // Every gear model gets the shared group, and only `_gear` is flagged selected, before the
        // toggle cells read these flags in their `show`.
        for(int i=0;i< DataModule<DataPointsDraw>.Instance.GearInfo.Count;i++)
        {
            DataModule<DataPointsDraw>.Instance.GearInfo[i].toggleGroup = _toggleGroup;
            if (i == _gear)
            {
                DataModule<DataPointsDraw>.Instance.GearInfo[i].IsSelect = true;
            }
            else
                DataModule<DataPointsDraw>.Instance.GearInfo[i].IsSelect = false;
        }
        _toggleTable.ShowTable(DataModule<DataPointsDraw>.Instance.GearInfo.ToArray());
        _table.ShowTable(DataModule<DataPointsDraw>.Instance.GearInfo[_gear].RewardList.ToArray());
        
    }
}
