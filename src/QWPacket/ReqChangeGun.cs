/*
 * Sends a change-gun request to the game server. Each instance reuses one message and overwrites
 * its id, narrowed to short, on every send.
 */
using System;
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 切换炮座请求
    public class ReqChangeGun : ReqMsgBase
    {
        private FishStructs.ChangeGunRequest _msg = new FishStructs.ChangeGunRequest();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void send(UInt32 gunId)
        {
            _msg.id = (short)gunId;
            this.Send(_msg, ServerType.GAME_SERVER);
        }
    }
}
