using QWLib;
namespace QWPacket
{
    /// <summary>
    /// Declares no members of its own.
    /// </summary>
    public class ReqAccessToken:ReqMsgBase
    {
    }
}
