/*
 * Handles a leave-room notice and logs it with a local timestamp. When the local player leaves and
 * the join manager reports isInGameToJoin, game data is reset and the loading scene is loaded.
 * Otherwise the local player is flagged with isQuit and sent back to the hall.
 */
using System;
using QWData;
using QWLib;
using LanvoVex;
using UnityEngine;

namespace QWPacket
{
    public class RecvQuitRoom : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.OutGameRespone respone = new FishStructs.OutGameRespone(this.msgdata);
            DateTime now = System.DateTime.Now;

            Debug.Log(now.ToString("yyyy-MM-dd HH:mm:ss") + "++++++++++++++++++++++++++++++收到离开房间协议 uin:" + respone.uin);

            if (respone.uin == DataModule<DataUser>.Instance.uin)
            {
                if (MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.isInGameToJoin)
                {
                    DataModule<DataGame>.Instance.ResetData();
                    SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.LOADING);
                }
                else
                {
                    DataModule<DataGame>.Instance.isQuit = true;
                    SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.HALL);
                }
            }
            else
            {
                // For another player, the userLeave event goes out before room.userLeave is called
                // for that uin.
                EventSystem.SendEvent(Event_GAME.userLeave, respone.uin);

                DataModule<DataGame>.Instance.room.userLeave(respone.uin);
            }

            return true;
        }
    }
}
