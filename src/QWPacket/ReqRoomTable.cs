/*
 * Asks the game server for a room's table list for the current user. The wait window is shown
 * first, and RecvRoomTable hides it when it handles the table reply.
 */
using FishStructs;
using UnityEngine;
using QWData;
using QWLib;

namespace QWPacket
{
    public class ReqRoomTable : ReqMsgBase
    {
        public ReqRoomTable()
        {
            
        }

        public void req(uint roomid)
        {
            RoomTableRequest req = new RoomTableRequest();
            req.uin = DataModule<DataUser>.Instance.uin;
            req.roomId = roomid;

            WaitWindow.Instance.show(0, false);
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
