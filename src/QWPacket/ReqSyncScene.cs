/*
 * Requests a scene sync from the game server for the current room and user, with the table id
 * fixed at 0. The static sendRequest creates an instance and sends, and nothing is sent when
 * DataGame has no room.
 */
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 请求同步场景信息
    public class ReqSyncScene : ReqMsgBase
    {
        private FishStructs.SyncSceneRequest _msg = new FishStructs.SyncSceneRequest();
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sendReq()
        {
            QWData.IRoomInfo room = QWData.DataModule<QWData.DataGame>.Instance.room;
            if (room.IsNullOrDestroyed())
            {
                return;
            }

            this._msg.roomId = room.roomId;
            this._msg.uin = (uint)QWData.DataModule<QWData.DataUser>.Instance.uin;
            this._msg.tableId = 0;
            this.Send(_msg, ServerType.GAME_SERVER);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void sendRequest()
        {
            ReqSyncScene req = new ReqSyncScene();
            req.sendReq();
        }
    }
}
