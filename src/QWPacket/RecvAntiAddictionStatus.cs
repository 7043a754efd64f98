/*
 * Parses an incoming online-status packet into a protoUserTotalOnlineNotify and hands it to
 * AntiAddictionManager for storing and display.
 */
using QWLib;
using FishStructs;

namespace QWPacket
{
    public class RecvAntiAddictionStatus : RecvMsgBase
    {
        public RecvAntiAddictionStatus() : base()
        {
        }

        protected override bool OnRecv()
        {
            // The notify object is built from the raw msgdata before the manager reads any field.
            protoUserTotalOnlineNotify msg = new protoUserTotalOnlineNotify(msgdata);
            AntiAddictionManager.Instance.OnRecvAntiAddictionStatus(msg);
            return true;
        }
    }
}
