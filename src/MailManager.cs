/*
 * Handles the client's side of mail. The Send*Req methods build request packets for the game
 * server. The receive handlers then call SetMailList or the OnRecv* methods, which update the
 * shared DataMail store and notify the UI. A list response replaces the stored mail, while a
 * new-mail push inserts into it, and both then set the mail button red dot from the stored count.
 * A reward claim shows its outcome and then asks again for the current page.
 */
using FishStructs;
using QWData;
using QWLib;
using QWPacket;
using System.Collections.Generic;

public class MailManager : QWLib.ManagerBase<MailManager, IMailManager>, IMailManager
{
    /// <summary>
    /// Matches the integer result code of the reward response: -1 is Fail, 0 is NoneReward and 1 is
    /// Success. Any other value matches no case.
    /// </summary>
    private enum MailRewardResult  { Fail = -1, NoneReward, Success, }

    public void SendMailListReq(uint index = 0)
    {
        ReqMailExList req = ReqMsgBase.GetNewItem<ReqMailExList>();
        req.req(index);
    }

    public void SetMailList(List<NewMailInfo> mailList)
    {
        // Clearing first makes each list response replace the stored mail rather than add to it;
        // an empty list leaves the store empty and the red dot off.
        DataModule<DataMail>.Instance.Clear();
        for (int i = 0, imax = mailList.Count; i < imax; i++)
        {
            MailItem item = new MailItem();
            item.mailId = mailList[i].mail_id;
            item.senderName = mailList[i].sender_name;
            item.title = mailList[i].title;
            item.mailType = mailList[i].mail_type;
            item.sendTime = mailList[i].send_time;
            DataModule<DataMail>.Instance.AddMail(item);
        }
        EventSystem.SendEvent(Event_UI.recvMailList);
        RedDotManager.Instance.SendEvent(RedDotType.MailButton, DataModule<DataMail>.Instance.GetMailCount() > 0, 0, RedDotGroup.Mail);
    }

    public void SendMailRewardReq(int mailId)
    {
        ReqMailReward req = ReqMsgBase.GetNewItem<ReqMailReward>();
        req.req(mailId);
    }

    public void OnRecvMailRewardRsp(int result)
    {
        switch((MailRewardResult)result)
        {
            // NoneReward shows no message, but it still reaches the page refresh after the switch.
            case MailRewardResult.NoneReward:
                break;
            case MailRewardResult.Success:
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(2058);
                break;
            case MailRewardResult.Fail:
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013));
                MessageNotify.Instance.showNotify(2139);
                break;
        }
        // Runs for every result code, unknown ones included, and asks for the page recorded by the
        // last paged list response.
        SendMailListReq(DataModule<DataMail>.Instance.CurrentPage);
    }

    public void SendReadMailReq(uint mailID)
    {
        ReqReadMail req = ReqMsgBase.GetNewItem<ReqReadMail>();
        req.req(mailID);
    }

    public void OnRecvReadMailRsp(CurrentMailInfo info)
    {
        EventSystem.SendEvent(Event_UI.recvReadMail, info);
    }

    public void OnRecvNewMail(List<NewMailInfo> mailList)
    {
        for (int i = 0; i < mailList.Count; ++i)
        {
            MailItem item = new MailItem();
            item.mailId = mailList[i].mail_id;
            item.senderName = mailList[i].sender_name;
            item.title = mailList[i].title;
            item.mailType = mailList[i].mail_type;
            item.sendTime = mailList[i].send_time;
            // Nothing is cleared here, so new mail is added through InsertMail to what is already
            // stored.
            DataModule<DataMail>.Instance.InsertMail(item);
        }
        RedDotManager.Instance.SendEvent(RedDotType.MailButton, DataModule<DataMail>.Instance.GetMailCount() > 0, 0, RedDotGroup.Mail);
    }
}
