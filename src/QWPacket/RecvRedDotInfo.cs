/*
 * Parses the red point status reply from msgdata and passes its redPointStatus to the
 * RedDotManager singleton, always reporting the message handled.
 */
using QWLib;
using FishStructs;

namespace QWPacket
{
    public class RecvRedDotInfo : RecvMsgBase
    {
        public RecvRedDotInfo() : base()
        { }

        protected override bool OnRecv()
        {
            protoGetRedPointStatusResponse msg = new protoGetRedPointStatusResponse(this.msgdata);
            ManagerBase<QWLib.RedDotManager, IRedDotManager>.Instance.RecvRedDotInfo(msg.redPointStatus);
            return true;
        }
    }
}
