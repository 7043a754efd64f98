/*
 * Shows the daily-task page. On start it requests the activity detail, and the detail event fills
 * the total-activity label, the task table, the chests and the progress slider. Chest positions
 * are scaled from the slider's pixel width, which is measured in OnInitView. The reward event only
 * re-runs SetBox, so the chest states follow a claimed reward. If the lucky-draw panel has no
 * LuckDrawPanel component, one is added, and red-dot receivers are attached to both tabs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWLib;
using QWData;
public class DailyTaskRevisionWindow:WindowBase
{
    private QWText _activityValue;
    private float progressImgWidth;
    private UITable _tableList;
    private GameObject _luckDrawPanel;
    private LuckDrawPanel luckDrawPanel;
    private Slider _slider;
    private GameObject _toggle1;
    private GameObject _toggle2;
    protected override void OnInitView() {
        base.OnInitView();


        _activityValue = Extension.FindChild<QWText>(_window, "DailyTask/CurrActivity/QWText");

        _tableList = Extension.FindChild<UITable>(_window, "DailyTask/TableList/Viewport/Content");
        _tableList.SetItemPrefab("UIItem/DailyTaskRevisionItem", "cell");

        _luckDrawPanel = Extension.FindChildObj(_window, "LuckDraw");

        _slider = Extension.FindChild<Slider>(_window, "DailyTask/TaskSlider/Slider");
        progressImgWidth = ((RectTransform)_slider.gameObject.GetComponent<RectTransform>()).rect.size.x;

        luckDrawPanel = _luckDrawPanel.GetComponent<LuckDrawPanel>();
        _toggle1 = Extension.FindChildObj(_window, "ToggGroup/ToggDailyTask");
        _toggle2 = Extension.FindChildObj(_window, "ToggGroup/ToggLuckDraw");
        if (luckDrawPanel == null)
        {
            luckDrawPanel = _luckDrawPanel.AddComponent<LuckDrawPanel>();

        }
        _activityValue.text = "0";
        RedDotManager.Instance.CreateRecver(RedDotType.DailyTask2_Turnplate, _toggle2.transform, RedDotGroup.Activity);
        RedDotManager.Instance.CreateRecver(RedDotType.DailyTask2_Box, _toggle1.transform, RedDotGroup.Activity);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_DailyTaskRevision.RecvOpActiDetial, RecvOpActiDetial);
        Register(Event_DailyTaskRevision.RecvRewardDec, RecvRewardDec);
    }
    private void RecvRewardDec(int nEvent, object param)
    {
        SetBox();
    }
    private void RecvOpActiDetial(int nEvent, object param)
    {
        _activityValue.text = DataDailyTaskRevision.Instance.TotalActiveValue+"";
        _tableList.ShowTable(DataDailyTaskRevision.Instance.TaskList.ToArray());
        SetBox();
        // The float casts keep the ratio from truncating, so 60 of 100 gives 0.6 rather than 0.
        _slider.value = (float)DataDailyTaskRevision.Instance.TotalActiveValue / (float)DataDailyTaskRevision.Instance.MaxBoxActivity;
    }

    private void SetBox()
    {
        float boxMaxValue = DataDailyTaskRevision.Instance.MaxBoxActivity;
        for (int i=0;i< DataDailyTaskRevision.Instance.BoxList.Count;i++)
        {
            // Chests are found by index as Chest0, Chest1 and so on; a slot without a BoxItem is
            // logged and skipped.
            BoxItem boxItem = Extension.FindChild<BoxItem>(_window, string.Format("DailyTask/TaskSlider/ChestList/Chest{0}", i));
            if (boxItem == null)
            {
                Debug.Log("BoxItem script null");
                continue;
            }
            // The offset is the box target as a share of the slider width: a target of 50 out of a
            // maximum of 100 on a 400-pixel bar gives 200.
            boxItem.init(DataDailyTaskRevision.Instance.BoxList[i], ((float)(DataDailyTaskRevision.Instance.BoxList[i].TargetValue) / boxMaxValue) * progressImgWidth);
        }       
    }

    protected override void onStart()
    {
        base.onStart();
        DailyTaskRevisionManager.Instance.ReqOpActiDetial();
    }
}
