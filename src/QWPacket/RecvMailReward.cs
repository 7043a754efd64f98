/*
 * Decodes the reward claim reply and passes its raw result code to OnRecvMailRewardRsp, which
 * shows the outcome and asks for the current page again.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class RecvMailReward : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            ReceiveMailRewardRespone rsp = new ReceiveMailRewardRespone(msgdata);
            ManagerBase<MailManager, IMailManager>.Instance.OnRecvMailRewardRsp(rsp.result);
            return true;
        }
    }
}
