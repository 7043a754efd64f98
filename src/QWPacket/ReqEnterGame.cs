/*
 * Shows the wait window, then sends the game server an enter-game request carrying the local
 * user's uin, is_robot set to 0 and the chosen room id.
 */
using QWLib;
using QWData;
using QWPacket;

namespace QWPacket
{
    public class ReqEnterGame : ReqMsgBase
    {
        public ReqEnterGame()
        {
        }

        public void req(uint roomid)
        {
            WaitWindow.Instance.show(0f, false, null);
            FishStructs.IntoGameRequest intoGameRequest = new FishStructs.IntoGameRequest();
            intoGameRequest.uin = DataModule<DataUser>.Instance.uin;
            intoGameRequest.is_robot = 0;
            intoGameRequest.room_id = roomid;
            base.Send(intoGameRequest, ServerType.GAME_SERVER);
        }
    }
}
