/*
 * Asks the game server to seat the current user, by uin, in a chosen seat of a chosen table in a
 * room.
 */
using FishStructs;
using UnityEngine;
using QWData;
using QWLib;

namespace QWPacket
{
    public class ReqJoinSpecifyTable : ReqMsgBase
    {
        public ReqJoinSpecifyTable()
        {
        }

        public void req(uint room, uint tableId, ushort seat)
        {
            EnterSpecifySeatRequest toggle = new EnterSpecifySeatRequest();
            toggle.uin = DataModule<DataUser>.Instance.uin;
            toggle.roomId = room;
            toggle.tableId = tableId;
            toggle.seatId = seat;

            WaitSend(toggle, ServerType.GAME_SERVER);
        }
    }
}
