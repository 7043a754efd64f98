/*
 * Shows the wait window, then asks the game server for a fast room entry with the local uin and
 * game_typeid 0, sending no room id.
 */
using QWLib;
using QWData;
using QWPacket;

namespace QWPacket
{
    public class ReqFastEnterRoom : ReqMsgBase
    {
        public ReqFastEnterRoom()
        {
        }

        public void req()
        {
            WaitWindow.Instance.show(0f, false, null);
            FishStructs.FastIntoRoomRequest fastIntoRoomRequest = new FishStructs.FastIntoRoomRequest();
            fastIntoRoomRequest.uin = DataModule<DataUser>.Instance.uin;
            fastIntoRoomRequest.game_typeid = 0U;
            base.Send(fastIntoRoomRequest, ServerType.GAME_SERVER);
        }
    }
}
