/*
 * Parses the set red point reply from msgdata and passes its result, cast to int, to the
 * RedDotManager singleton, always reporting success.
 */
using QWLib;
using FishStructs;

namespace QWPacket
{
    public class RecvSetRedDotStatus : RecvMsgBase
    {
        public RecvSetRedDotStatus() : base()
        { }

        protected override bool OnRecv()
        {
            protoSetRedPointStatusResponse msg = new protoSetRedPointStatusResponse(this.msgdata);
            ManagerBase<QWLib.RedDotManager, IRedDotManager>.Instance.RecvSetRedDotStatus((int)msg.result);
            return true;
        }
    }
}
