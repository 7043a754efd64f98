/*
 * Turns the read-mail reply into a CurrentMailInfo and passes it to MailManager, which forwards it
 * to the UI with the recvReadMail event.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class RecvReadMail : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            ReadNewMailRespone rsp = new ReadNewMailRespone(msgdata);
            CurrentMailInfo info = new CurrentMailInfo();
            // The numeric reply fields are cast to int, while content and items are assigned as
            // received.
            info.id = (int)rsp.mail_id;
            info.ticket = (int)rsp.ticket;
            info.money = (int)rsp.money;
            info.coin = (int)rsp.coin;
            info.content = rsp.content;
            info.items = rsp.items;
            ManagerBase<MailManager, IMailManager>.Instance.OnRecvReadMailRsp(info);
            return true;
        }
    }
}
