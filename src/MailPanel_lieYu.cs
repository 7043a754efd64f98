/*
 * Shows a paged mail list and the mail chosen from it. onShow registers two event handlers and
 * requests page zero from MailManager. The recvMailList reply runs RefreshUI, which reads the page
 * and total from DataMail, sets the paging controls, fills the toggle table, marks the first mail
 * selected and asks to read it. The recvReadMail reply then goes to ReadMail, which passes it to
 * the info panel. The paging buttons change DataMail.CurrentPage and request that page, so the
 * same refresh path runs again. OnInitView has to run before onShow, because it finds every child
 * that the later steps use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using QWLib;
using QWData;

public class MailPanel_lieYu : WindowBase
{
    //无消息模式
    private GameObject goNonMailNotify;
    //邮件信息界面
    private GameObject goMailInfoPanel;
    private ToggleGroup _toggleGroup;
    //邮件切换表格
    private UITable _tableToggle;
    private QWButton _btnPrev;
    private QWButton _btnNext;
    private QWText _page;
    private GameObject _pagination;
    protected override void OnInitView()
    {
        base.OnInitView();
        _toggleGroup = UITools.findChild<ToggleGroup>(_window, "MailList/Content");
        _tableToggle = UITools.findChild<UITable>(_window, "MailList/Content");
        _tableToggle.SetItemPrefab("UIItem/MailItem", "MailItem");
        _page = _window.FindChild<QWText>("Page/TxtPage");
        goNonMailNotify = _window.FindChild("NonMailNotify").gameObject;
        goMailInfoPanel = _window.FindChild("MailInfoPanel").gameObject;
        _btnNext = _window.FindChild<QWButton>("Page/BtnNext");
        _btnPrev = _window.FindChild<QWButton>("Page/BtnPrev");
        _pagination = _window.FindChildObj("Page");
        // Paging starts disabled and hidden until RefreshUI sees more than one page.
        _btnPrev.SetEnable(false, true);
        _btnNext.SetEnable(false, true);
        _pagination.SetActive(false);
    }

    protected override void onShow()
    {
        base.onShow();
        // Both handlers are registered before the request at the end, so its reply event is
        // caught.
        Register(Event_UI.recvReadMail, ReadMail);
        _btnPrev.onClickFunc = OnBtnPreClick;
        _btnNext.onClickFunc = OnBtnNextClick;
        Register(Event_UI.recvMailList, RefreshUI);
        MailManager.Instance.SendMailListReq(0);
    }

    private void OnBtnPreClick()
    {
        // Page indexes start at zero, so this stops at the first page.
        if (DataModule<DataMail>.Instance.CurrentPage <= 0)
        {
            return;
        }
        uint page = 0;
        // The stored page is changed before the request, so RefreshUI's label reads the new value,
        // e.g. going from 2 to 1 makes the label "2/N".
        page = DataModule<DataMail>.Instance.CurrentPage -= 1;
        MailManager.Instance.SendMailListReq(page);
    }

    private void OnBtnNextClick()
    {
        // The last page is TotalPages - 1, e.g. with 3 pages the button does nothing on page 2.
        if (DataModule<DataMail>.Instance.CurrentPage == DataModule<DataMail>.Instance.TotalPages - 1)
        {
            return;
        }
        // This also stops at CurrentPage equal to TotalPages, e.g. both 0.
        if (DataModule<DataMail>.Instance.CurrentPage == DataModule<DataMail>.Instance.TotalPages)
        {
            return;
        }
        uint page = 0;
        page = DataModule<DataMail>.Instance.CurrentPage += 1;
        MailManager.Instance.SendMailListReq(page);
    }

    /// <summary>
    /// When TotalPages is 0 this hides the paging and the table, shows the empty notice, and
    /// returns.
    /// </summary>
    private void RefreshUI(int id, System.Object param)
    {
        List<QWData.MailItem> mailItems = DataModule<DataMail>.Instance.GetMailList().ToList();
        if (DataModule<DataMail>.Instance.TotalPages == 0)
        {
            _pagination.SetActive(false);
            goNonMailNotify.SetActive(true);
            _tableToggle.gameObject.SetActive(false);
            return;
        }else
        _page.text = (DataModule<DataMail>.Instance.CurrentPage+1) + "/" +(DataModule<DataMail>.Instance.TotalPages);
        if ( DataModule<DataMail>.Instance.TotalPages > 1 )
        {
            _pagination.SetActive(true);
            _btnPrev.SetEnable(true, true);
            _btnNext.SetEnable(true, true);
        }else if (DataModule<DataMail>.Instance.TotalPages <= 1)
        {
            _pagination.SetActive(false);
           
        }

        // A page count above zero can still come with an empty list, so the empty notice is shown
        // here too.
        if (mailItems.Count == 0)
        {
            
            goNonMailNotify.SetActive(true);
            _tableToggle.gameObject.SetActive(false);
            return;
        }
        goNonMailNotify.SetActive(false);
        _tableToggle.gameObject.SetActive(true);
        foreach(var item in mailItems)
        {
            // The rows share one ToggleGroup, so at most one mail row is on at a time.
            item.toggleGroup = _toggleGroup;
        }
        _tableToggle.ShowTable(mailItems.ToArray());

        // The reply to this read request arrives as recvReadMail and is handled by ReadMail.
        QWData.MailItem mailItem = mailItems[0];
        mailItem.isSelected = true;
        MailManager.Instance.SendReadMailReq(mailItem.mailId);
    }

    private void ReadMail(int id, System.Object param)
    {
        QWData.CurrentMailInfo currentInfo;
        // The payload is cast directly, so a payload of any other type throws
        // InvalidCastException.
        currentInfo = (QWData.CurrentMailInfo)param;

        MailInfoPanel_lieYu mailInfoPanel = goMailInfoPanel.GetComponent<MailInfoPanel_lieYu>();
        // If the info panel has no MailInfoPanel_lieYu component, nothing is shown.
        if (mailInfoPanel != null)
        {
            mailInfoPanel.ShowMailInfo(currentInfo);
        }
    }
}
