/*
 * Sends the given URL to the game server as a custom-picture submission of type 1, building a new
 * request on each call.
 */
using QWLib;
using QWData;
using UnityEngine;
namespace QWPacket {
    public class ReqSubmitCustomPic:ReqMsgBase
    {
        public void Request(string url)
        {
            FishStructs.HallSubmitCustomPicRequest req = new FishStructs.HallSubmitCustomPicRequest();
            req.data = url;
            req.type = 1;
            Send(req,ServerType.GAME_SERVER);
        }
    }
}
