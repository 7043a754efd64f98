using QWLib;
using QWPacket;
using FishStructs;

namespace QWPacket
{
    public class ReqLanguage : ReqMsgBase
    {

    }
}
