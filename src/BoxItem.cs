/*
 * Drives one reward chest on the daily-task progress bar. OnInitView caches the three chest state
 * objects and the label. init stores the task and slides the chest along the bar, and only after
 * that move completes are the state images and target label refreshed. Clicking the chest that can
 * be opened asks the manager for the reward by task id.
 */
using UnityEngine;
using QWLib;
using QWData;
using DG.Tweening;
public class BoxItem : QWMonoBehaviour
{
    private QWButton _goChestOn;
    private QWButton _goChestOff;
    private GameObject _goChestReceived;
    private DailyTaskModel _boxData;
    private Vector3 defaultPos;
    private QWText _activityTxt;
    protected override void OnInitView()
    {
        base.OnInitView();
        defaultPos = _transform.localPosition;
        _goChestOff = UITools.findChild<QWButton>(_transform, "ChestOff");
        _goChestOn = QWButton.initButton(_transform, "ChestOn", receiveReward);
        _activityTxt = UITools.findChild<QWText>(_transform, "QWText");
        _goChestReceived = _transform.FindChild("ChestReceived").gameObject;
    }

    private void receiveReward()
    {
        // The reward request carries the task id as a string, so _boxData must already be set by
        // init.
        DailyTaskRevisionManager.Instance.ReqOpActiReward(_boxData.TaskId + "");
    }

    public void init(DailyTaskModel data, float offset)
    {
        _boxData = data;
        TipsManager.Instance.CreatePressTip(_boxData.TaskRewardDes, _goChestOff.transform);
        setChestItemPos(offset);
    }
    /// <summary>
    /// For the accepted, finished and committed statuses exactly one chest object is visible; any
    /// other status hides all three.
    /// </summary>
    private void setShowChestImg()
    {
        _goChestOff.gameObject.SetActive(_boxData.Statu == TaskStatus.statAccepted);
        _goChestOn.gameObject.SetActive(_boxData.Statu == TaskStatus.statFinished);
        _goChestReceived.gameObject.SetActive(_boxData.Statu == TaskStatus.statCommit);
        setChestActivityNum();
    }
    private void setChestActivityNum()
    {
        _activityTxt.gameObject.SetActive(true);
        _activityTxt.text = _boxData.TargetValue + LanguageManager.getValueEx(10520010);
    }
    private void setChestItemPos(float offset)
    {
        Sequence mySequence = DOTween.Sequence();
        // A zero-duration move places the chest at once; an offset of 200 puts it at local x 162.
        mySequence.Append(transform.DOLocalMoveX(offset - 38, 0f));
        mySequence.OnComplete(setShowChestImg);
    }
}
