/*
 * Builds and sends the paged mail list request for the current user uin; RecvMailExList handles
 * the reply.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqMailExList : ReqMsgBase
    {
        /// <summary>
        /// The first page, as queued after login; req(index) replaces it.
        /// </summary>
        public ReqMailExList()
        {
            MailListRequestEx req = new MailListRequestEx();
            req.uin = DataModule<DataUser>.Instance.uin;
            msg = req;
        }

        /// <summary>
        /// Replaces the message set in the constructor with one carrying the page index, then shows
        /// the wait window with an argument of 10 before sending.
        /// </summary>
        public void req(uint index)
        {
            MailListRequestEx msg = new MailListRequestEx();
            
            msg.uin = DataModule<DataUser>.Instance.uin;
            msg.pageindex = index;
            // The local named msg hides the field, so the field is set through this.
            this.msg = msg;
            WaitWindow.Instance.show(10);
            Send(ServerType.GAME_SERVER);
            
        }
    }
}
