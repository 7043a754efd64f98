/*
 * Sends an out-of-game request to the game server. Callers use the static sendRequest, which
 * creates a one-off instance and sends its message as constructed.
 */
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 退出游戏
    public class ReqQuitRoom : ReqMsgBase
    {
        private FishStructs.OutGameRequest _msg = new FishStructs.OutGameRequest();
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void quit()
        {
            this.Send(_msg, ServerType.GAME_SERVER);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void sendRequest()
        {
            ReqQuitRoom req = new ReqQuitRoom();
            req.quit();
        }
    }
}
