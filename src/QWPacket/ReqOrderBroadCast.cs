using QWLib;
using FishStructs;

namespace QWPacket {
    /// <summary>
    /// Request packet with no fields of its own; all behaviour comes from the base class.
    /// </summary>
    public class ReqOrderBroadCast : ReqMsgBase {
    }
}
