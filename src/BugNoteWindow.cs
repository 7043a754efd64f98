/*
 * Lists the player's past suggestions and shows the full text of a selected one in a popup. On
 * start it asks the manager for the history. When the received-history event arrives, the shared
 * list in the bug data module is pushed into the table. A row's view event opens the popup with
 * that row's content.
 */
using QWData;
using QWLib;
using System.Linq;
using UnityEngine;

public class BugNoteWindow : WindowBase
{
    private UITable _table;
    private GameObject _myNote;
    private QWText _text;
    private QWButton _closeBtn;
    private GameObject _tip;
    protected override void OnInitView()
    {
        base.OnInitView();
        _table = _window.FindChild<UITable>("ReceivedView/Viewport/Content");
        _myNote = _window.FindChildObj("BugMyNotewindow");
        _tip = _window.FindChildObj("Text");
        _text = _window.FindChild<QWText>("BugMyNotewindow/window/NoteView/QWText");
        _closeBtn = _window.FindChild<QWButton>("BugMyNotewindow/window/btnClose");
        // The note popup and the empty-list tip both start hidden. The tip is shown only when the
        // received history list is empty.
        _myNote.SetActive(false);
        _tip.SetActive(false);
        _table.SetItemPrefab("UIItem/BugNoteItem", "cell");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Bug.OnRecvSuggestHistory, OnRecvSuggestHistory);
        Register(Event_Bug.ShowMyNote, OnShowMyNote);
        _closeBtn.onClickFunc = OnCloseBtnClick;
    }

    private void OnCloseBtnClick()
    {
        _myNote.SetActive(false);
    }

    /// <summary>
    /// The parameter is the content string sent by a table item's view button.
    /// </summary>
    private void OnShowMyNote(int nEvent, object param)
    {
        _myNote.SetActive(true);
        _text.text = (string)param;
    }

    private void OnRecvSuggestHistory(int nEvent, object param)
    {
        if(DataModule<DataBug>.Instance.SuggestHistroyList.Count==0)
        {
            _tip.SetActive(true);
        }
        _table.ShowTable(DataModule<DataBug>.Instance.SuggestHistroyList.ToArray());
    }

    protected override void onStart()
    {
        base.onStart();
        BugManager.Instance.ReqSuggestHistory();
    }
}
