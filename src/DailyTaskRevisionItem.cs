/*
 * Fills one row of the daily-task table. init stores the task model, then show writes the name,
 * description, progress and activity reward and picks either the button or the completed marker.
 * The button hands the task type to a TaskEventDelegate. show needs init to have run first,
 * because Clear leaves the model null.
 */
using System;
using UnityEngine;
using QWLib;
using QWData;
public class DailyTaskRevisionItem : UITableItemBase
{

    private DailyTaskModel _data;
    private QWText _taskName;
    private QWText _taskNote;
    private QWText _activityValue;
    private QWButton _goBtn;
    private GameObject _complete;
    private QWText _taskNoteNub;
    protected override void onAwake()
    {
        base.onAwake();
        _taskName = Extension.FindChild<QWText>(_transform, "TaskInfo/TaskName");
        _taskNote= Extension.FindChild<QWText>(_transform, "TaskInfo/Note/TaskNote");
		_taskNoteNub = Extension.FindChild<QWText> (_transform, "TaskInfo/Note/TaskNoteNub");
        _activityValue = Extension.FindChild<QWText>(_transform, "TaskInfo/TaskProgress/QWText");
        _goBtn= Extension.FindChild<QWButton>(_transform, "Button");
        _complete = Extension.FindChildObj (_transform, "Complete");
        _goBtn.onClickFunc = OnGoBtnClick;
    }

    private void OnGoBtnClick()
    {
        TaskEventDelegate resolver = new TaskEventDelegate();
        resolver.onEvent((uint)_data.Type);
    }

    public override void Clear()
    {
        _data = null;
    }

    public override void init(object data)
    {
        _data = (QWData.DailyTaskModel)data;
    }

    public override void show()
    {
        _taskName.text = _data.TaskName;
        _taskNote.text = _data.TaskDes;


        // Progress reads like "(3/5)" when 3 of 5 are done.
        _taskNoteNub.text = "(" + _data.CompleteValeu + "/" + _data.TargetValue + ")";
        _activityValue.text = "x"+_data.ActivityValue;
        SetStatu();

    }

    /// <summary>
    /// Both widgets start hidden so a reused row carries no state over. Accepted tasks show the go
    /// button, every other status shows the completed marker, and online-time tasks never show the
    /// button.
    /// </summary>
    private void SetStatu()
    {
        _complete.SetActive(false);
        _goBtn.gameObject.SetActive(false);
        if(_data.Statu == TaskStatus.statAccepted)
        {
            _goBtn.gameObject.SetActive(true);
        }
        else
        {
            _complete.SetActive(true);
        }
        if (_data.Type == TaskType.ONLINE_TIME)
        {
            _goBtn.gameObject.SetActive(false);
        }
    }
}
