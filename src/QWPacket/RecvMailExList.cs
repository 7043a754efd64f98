/*
 * Handles the paged mail list reply. It hides the wait window and returns false when no list
 * arrived. Otherwise it stores the total and current page in DataMail before SetMailList raises
 * recvMailList.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class RecvMailExList : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            WaitWindow.Instance.hide();
            MailListResponeEx rsp = new MailListResponeEx(msgdata);
            if (rsp.mail_list == null)
            {
                return false;
            }
            DataModule<DataMail>.Instance.TotalPages = rsp.totalpages; 
            DataModule<DataMail>.Instance.CurrentPage = rsp.pageindex;
            ManagerBase<MailManager, IMailManager>.Instance.SetMailList(rsp.mail_list);
            return true;
        }
    }
}
