/*
 * Renders one row of the suggestion-history table: the row's date, a localized status label for
 * its state, and a view button. The button broadcasts the row's content so the owning window can
 * display it. The table supplies each row's model through init, and Clear drops it.
 */
using QWData;
using QWLib;
using UnityEngine;

public class BugNoteItem : UITableItemBase
{
    private QWText _date;
    private QWText _statu;
    private SuggestHistroyModel _data;
    private QWButton _btnView;
    protected override void onAwake()
    {
        base.onAwake();
        _date = _transform.FindChild<QWText>("Time");
        _statu = _transform.FindChild<QWText>("Text");
        _btnView = _transform.FindChild<QWButton>("btnView");
        _btnView.onClickFunc = OnBtnViewClick;
    }

    private void OnBtnViewClick()
    {
        EventSystem.SendEvent(Event_Bug.ShowMyNote, _data.Content);
    }

    public override void Clear()
    {
        _data = null;
    }

    /// <summary>
    /// Any state outside the three cases leaves the status label empty. This includes the Unknow
    /// fallback that history parsing can assign.
    /// </summary>
    public override void init(object data)
    {
        _data = (SuggestHistroyModel)data;
        _date.text = _data.Date;
        SuggestState state = _data.IsAccept;
        Debug.Log(_data.Date);
        string strState = string.Empty;
        switch (state)
        {
            case SuggestState.Untreated:
                strState = LanguageManager.getValueEx(10230005);
                break;
            case SuggestState.Accept:
                strState = LanguageManager.getValueEx(10230006);
                break;
            case SuggestState.Ignore:
                strState = LanguageManager.getValueEx(10230007);
                break;
        }

        _statu.text = strState;
    }

    public override void show()
    {
    }
}
