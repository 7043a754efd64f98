/*
 * Shows a paged mail list. When the window is shown it connects the paging buttons, registers
 * handlers for the mail-list and read-mail events, and requests page 0 from MailManager. The
 * paging handlers change DataMail.Instance.CurrentPage before each request, so the shared data
 * module holds the page index that the next reply is drawn against. RefreshUI rebuilds the table
 * from DataMail when a list arrives, and ReadMail passes the read-mail payload on to the
 * MailInfoPanel component.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
using QWLib;
using QWData;

public class MailWindow2 : WindowBase
{
    private GameObject goNonMailNotify;
    private GameObject goMailInfoPanel;
    private UITable _tableList;
    private QWButton _btnPrev;
    private QWButton _btnNext;
    private QWText _page;
    private GameObject _pagination;

    protected override void OnInitView()
    {
        base.OnInitView();
        
        goNonMailNotify = _window.FindChildObj("NonMailNotify");
        goMailInfoPanel = _window.FindChildObj("MailInfoPanel");

        _tableList = _window.FindChild<UITable>("MailList/Content");
        _tableList.SetItemPrefab("UIItem/MailItem", "MailItem");
        _btnPrev = _window.FindChild<QWButton>("Page/BtnPrev");
        _btnNext = _window.FindChild<QWButton>("Page/BtnNext");
        _page = _window.FindChild<QWText>("Page/TxtPage");
        _pagination = _window.FindChildObj("Page");
        
        // Paging controls stay disabled and hidden until RefreshUI sees more than one page.
        _btnPrev.SetEnable(false);
        _btnNext.SetEnable(false);
        _pagination.SetActive(false);
    }

    protected override void onShow()
    {
        base.onShow();

        _btnNext.onClickFunc = OnBtnNextClick;
        _btnPrev.onClickFunc = OnBtnPreClick;

        Register(Event_UI.recvMailList, RefreshUI);
        Register(Event_UI.recvReadMail, ReadMail);

        MailManager.Instance.SendMailListReq(0);
    }

    private void OnBtnPreClick()
    {
        uint page = QWData.DataMail.Instance.CurrentPage;
        // CurrentPage is a uint, so this test only matches 0; returning here keeps the
        // pre-decrement below from wrapping to uint.MaxValue.
        if (page <= 0) return;
        // The pre-decrement stores the new index in DataMail before the request is sent, so
        // RefreshUI labels the reply with it.
        page = --QWData.DataMail.Instance.CurrentPage;
        MailManager.Instance.SendMailListReq(page);
    }

    private void OnBtnNextClick()
    {
        uint page = 0;
        // Pages are zero-based, so on the last page nothing is sent; with TotalPages 3 and
        // CurrentPage 2 this returns.
        if (QWData.DataMail.Instance.CurrentPage == QWData.DataMail.Instance.TotalPages - 1) return;
        if(QWData.DataMail.Instance.CurrentPage != QWData.DataMail.Instance.TotalPages)
            page = ++QWData.DataMail.Instance.CurrentPage;
        else
            return;
        MailManager.Instance.SendMailListReq(page);
    }

    // 刷新界面
    private void RefreshUI(int id, object param)
    {
        // Clearing first means items from the previous page never stay on screen, even when the
        // new list is empty.
        _tableList.Clear();
        if (QWData.DataMail.Instance.TotalPages <= 1)
        {
            _pagination.SetActive(false);
        }
        else
        {
            // The bar is shown only for two or more pages, and the label is one-based, so
            // CurrentPage 0 of 3 reads "1/3".
            _pagination.SetActive(true);
            _btnPrev.SetEnable(true);
            _btnNext.SetEnable(true);
            if(QWData.DataMail.Instance.TotalPages == 0)
                _page.text = "0/0";
            else
                _page.text = (QWData.DataMail.Instance.CurrentPage + 1) + "/" + QWData.DataMail.Instance.TotalPages;
        }
        QWData.MailItem[] myArray = QWData.DataMail.Instance.GetMailList();
        // An empty array shows the no-mail notice instead of the table.
        if (myArray.Length == 0)
        {
            goNonMailNotify.SetActive(true);
            _tableList.gameObject.SetActive(false);
        }
        else
        {
            goNonMailNotify.SetActive(false);
            _tableList.gameObject.SetActive(true);
            _tableList.ShowTable(myArray);
        }
    }

    // 收到已读消息
    private void ReadMail(int id, object param)
    {
        // The event payload must be a CurrentMailInfo; any other type makes this cast throw
        // InvalidCastException.
        QWData.CurrentMailInfo info = (QWData.CurrentMailInfo)param;
        MailInfoPanel panel = goMailInfoPanel.GetComponent<MailInfoPanel>();
        // If the panel object has no MailInfoPanel component, the reply is ignored.
        if (panel != null)
            panel.ShowMailInfo(info);
    }

}
