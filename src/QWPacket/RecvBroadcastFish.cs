/*
 * Turns a catch-broadcast packet into one localized sentence and queues it as a catch message in
 * DataBroadcast. The sentence names the player and the room; its wording depends on the fish ID in
 * the packet.
 */
using System.Linq;
using System.Text;
using QWLib;
using UnityEngine;

using LanvoVex;

namespace QWPacket
{
    public class RecvBroadcastFish : RecvMsgBase
    {
        public RecvBroadcastFish()
        {
        }
        protected override bool OnRecv()
        {
            FishStructs.FishBroadcastRespone rsp = new FishStructs.FishBroadcastRespone(msgdata);

            LanvoVex.tdictroom tRoom = LanvoVex.DictManager.Instance.getConfigById<LanvoVex.tdictroom>(LanvoVex.tdictroom.ItemDefine.ROOM_ID, rsp.roomId);
            // An unknown room ID gives an empty room name, and the message is still built.
            string roomName = (tRoom != null) ? QWLib.LanguageManager.getValueEx(tRoom.ROOM_NAME_KEY) : string.Empty;

            StringBuilder builder = new StringBuilder();

            // FishId 200001 gets a sentence built around rsp.coin; every other ID names the fish
            // from the fish dictionary.
            if(rsp.FishId == 200001)
            {
                builder.Append(QWLib.LanguageManager.getValueEx(10200009));
                builder.Append(rsp.nick);
                builder.Append(QWLib.LanguageManager.getValueEx(10200004));
                builder.Append(roomName);
                builder.Append(QWLib.LanguageManager.getValueEx(10200010));
                builder.Append(rsp.coin);
                builder.Append(QWLib.LanguageManager.getValueEx(10200011));
            }
            else
            {
                LanvoVex.tDictFish fish = LanvoVex.DictManager.Instance.getConfigById<LanvoVex.tDictFish>(LanvoVex.tDictFish.ItemDefine.FishTypeID, rsp.FishId);
                // An unknown fish ID leaves the fish name empty rather than skipping the
                // broadcast.
                string fishName = (fish != null) ? fish.Name : string.Empty;

                builder.Append(rsp.nick);
                builder.Append(QWLib.LanguageManager.getValueEx(10200004));
                builder.Append(roomName);
                builder.Append(QWLib.LanguageManager.getValueEx(10200012));
                builder.Append(fishName);
            }
          

            // Queued as a catch message; past 10 unread, the oldest move to history.
            QWData.DataBroadcast.Instance.addCatchFish(builder.ToString());

            return true;
        }
    }
}
