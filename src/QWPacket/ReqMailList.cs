/*
 * Shows the wait window and sends to the game server; RecvMailList hides the window when the reply
 * arrives.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqMailList : ReqMsgBase
    {
        public void req()
        {
            WaitWindow.Instance.show(10);
            Send(ServerType.GAME_SERVER);
        }
    }
}
