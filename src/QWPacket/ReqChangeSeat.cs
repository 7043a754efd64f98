/*
 * Sends a change-seat request to the game server, overwriting the room, table and seat fields of
 * one reused message on each call.
 */
using System;
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 切换座位请求
    public class ReqChangeSeat : ReqMsgBase
    {
        private FishStructs.ChangeSeatRequest _msg = new FishStructs.ChangeSeatRequest();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void send(UInt32 roomId, UInt32 tableId, byte seatId)
        {
            this._msg.roomId = roomId;
            this._msg.tableId = tableId;
            this._msg.seatId = seatId;
            this.Send(_msg, ServerType.GAME_SERVER);
        }
    }
}
