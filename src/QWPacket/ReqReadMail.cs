/*
 * Asks the game server for one mail's full contents for the current user, passing the message
 * straight to Send; RecvReadMail handles the reply.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqReadMail : ReqMsgBase
    {
        public void req(uint mailID)
        {
            ReadNewMailRequest msg = new ReadNewMailRequest();
            msg.uin = DataModule<DataUser>.Instance.uin;
            msg.mail_id = mailID;
            Send(msg, ServerType.GAME_SERVER);
        }
    }
}
