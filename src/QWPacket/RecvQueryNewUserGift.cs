/*
 * Decodes the new-user gift status reply and passes newuser to NovicePackageManager, where any
 * nonzero value means true; the message is always reported as handled.
 */
namespace QWPacket
{
    using FishStructs;
    using QWData;
    using QWLib;

    public class RecvQueryNewUserGift : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            protoNewUserGiftStatusResponse resp = new protoNewUserGiftStatusResponse(msgdata);
            MonoManagerBase<NovicePackageManager, INovicePackageManager>.Instance.OnRecvNewUserGiftInfo(resp.newuser != 0);
            return true;
        }
    }
}
