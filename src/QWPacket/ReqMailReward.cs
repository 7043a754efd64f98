/*
 * Asks to claim one mail's reward for the current user, casting the int id to the uint field;
 * RecvMailReward handles the reply, and no wait window is shown.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqMailReward : ReqMsgBase
    {
        public void req(int mailId)
        {
            ReceiveMailRewardRequest msg = new ReceiveMailRewardRequest();
            msg.uin = DataModule<DataUser>.Instance.uin;
            msg.mail_id = (uint)mailId;
            Send(msg, ServerType.GAME_SERVER);
        }
    }
}
