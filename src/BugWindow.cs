/*
 * Lets the player type a suggestion, submit it through BugManager and see how many submissions
 * remain. OnInitView caches child controls by name, AddEventListeners binds the three buttons, and
 * onStart registers for the two bug events before asking for the submission count. Both event
 * handlers read the counts from DataBug rather than from the event, so DataBug must already hold
 * the new values when the events fire.
 */
using DG.Tweening;
using QWLib;
using QWData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BugWindow : WindowBase
{
    #region Properties
    /// <summary>已提交次数</summary>
    private QWText _nubText;
    /// <summary>内容</summary>
    private InputField _proposal;
    /// <summary>笔记本</summary>
    private QWButton _btnNote;
    /// <summary>发送按钮</summary>
    private QWButton _btnSendOut;
    /// <summary>帮助按钮</summary>
    private QWButton _btnHelp;
    #endregion

    #region Functions

    protected override void OnInitView()
    {
        base.OnInitView();

        // Children are found by name, and the handlers below use these fields without null checks,
        // so the names must match the window's hierarchy.
        _nubText = _window.FindChild<QWText>("NubText");
        _proposal = _window.FindChild<InputField>("Proposal");
        _btnNote = _window.FindChild<QWButton>("btnNote");
        _btnSendOut = _window.FindChild<QWButton>("btnSendOut");
        _btnHelp = _window.FindChild<QWButton>("btnHelp");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        _btnNote.onClickFunc = OnBtnNoteClick;
        _btnSendOut.onClickFunc = OnBtnSendOutClick;
        _btnHelp.onClickFunc = OnBtnHelpClick;
    }

    private void OnBtnNoteClick()
    {
        WindowManager.AddSubWindow<BugNoteWindow>();
    }

    private void OnBtnSendOutClick()
    {
        // Trimming means input made only of spaces counts as empty and is rejected here without
        // sending a request.
        var suggest = _proposal.text.Trim();
        string otherErrorString;

        if (suggest.Length == 0)
        {
            //没有填写建议
            otherErrorString = LanguageManager.getValueEx(10230004); //0004没有填写建议5-100字
            MessageNotify.Instance.showMessageNotify(otherErrorString);
        }
        else
        {
            MonoManagerBase<BugManager, IBugManager>.Instance.ReqSuggestSubmit(suggest);
        }
    }

    private void OnBtnHelpClick()
    {
        WindowManager.AddSubWindow<BugHelpWindow>();
    }

    protected override void onStart()
    {
        base.onStart();
        // Registering before ReqData means the count reply finds its handler already in place.
        Register(Event_Bug.OnRecvSuggestNumber, OnRecvSuggestNumber);
        Register(Event_Bug.OnRecvSuggestSubmit, OnRecvSuggestSubmit);
        ReqData();
    }

    private void OnRecvSuggestSubmit(int nEvent, object param)
    {
        // The parameter is unboxed as uint, so the sender must box exactly a uint; zero means
        // success.
        var errorCode = (uint) param;
        _nubText.text = string.Format(LanguageManager.getValueEx(10230002), DataBug.Instance.Already,
            DataBug.Instance.Total);
        // With Already 3 and Total 5 the button stays enabled; at 5 of 5 it is disabled.
        _btnSendOut.SetEnable(DataBug.Instance.Total > DataBug.Instance.Already);
        string content;
        if (errorCode == 0)
        {
            content = LanguageManager.getValueEx(10230008);
            // Only a successful submission clears the input, so after an error the text stays for
            // another try.
            _proposal.text = string.Empty;
        }
        else
        {
            content = LanguageManager.getValueEx(10230009);
        }

        MessageNotify.Instance.showMessageNotify(content);
    }

    private void OnRecvSuggestNumber(int nEvent, object param)
    {
        WaitWindow.Instance.hide();
        _nubText.text = string.Format(LanguageManager.getValueEx(10230002), DataBug.Instance.Already,
            DataBug.Instance.Total);
        _btnSendOut.SetEnable(DataBug.Instance.Total > DataBug.Instance.Already);
    }

    private void ReqData()
    {
        MonoManagerBase<BugManager, IBugManager>.Instance.ReqSuggestNumber();
    }
    #endregion
}
