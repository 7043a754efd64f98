/*
 * Handles the unpaged mail list reply like the paged one, hiding the wait window and passing the
 * list to SetMailList, but leaves DataMail's page fields unchanged.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class RecvMailList : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            WaitWindow.Instance.hide();
            NewMailListRespone rsp = new NewMailListRespone(msgdata);
            if (rsp.mail_list == null)
            {
                return false;
            }

            ManagerBase<MailManager, IMailManager>.Instance.SetMailList(rsp.mail_list);
            return true;
        }
    }
}
