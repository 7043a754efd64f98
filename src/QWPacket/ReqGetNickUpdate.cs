/*
 * Sends the game server a nick-update query that carries only the current user's uin, building a
 * new request on each call.
 */
using QWLib;
using QWData;
using UnityEngine;
namespace QWPacket
{
    public class ReqGetNickUpdate:ReqMsgBase
    {
        public void req()
        {
            //获取该玩家是否有可免费修改昵称的次数
            FishStructs.GetNickIfUpdateRequest req = new FishStructs.GetNickIfUpdateRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
