/*
 * Builds a request to make a bottle that holds a single item with a fixed type and item id, plus a
 * password, and sends it to the game server.
 */
using System.Collections.Generic;

using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleMake : QWLib.ReqMsgBase
    {
        public ReqDriftBottleMake()
        {
        }

        public void req(string num, string pwd)
        {
            BottleItemInfo bottleItem = new BottleItemInfo();
            bottleItem.type = 5;
            // uint.Parse throws on non-numeric, negative or too-large text such as "-5" or
            // "5000000000", so callers must pass a valid unsigned number.
            bottleItem.num = uint.Parse(num);
            bottleItem.id = 4000002;
            

            protoDriftBottleMakeRequest req = new protoDriftBottleMakeRequest();
            req.pwd = pwd;
            req.vecBottleItem = new List<BottleItemInfo>(){ bottleItem };

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }

}
