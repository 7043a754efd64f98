/*
 * Handles a server push of newly arrived mail by passing its list to OnRecvNewMail, which inserts
 * each item into the existing store.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvNewMail : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            NewMailNotify msg = new NewMailNotify(msgdata);
            ManagerBase<MailManager, IMailManager>.Instance.OnRecvNewMail(msg.mail_list);            
            return true;
        }
    }
}
