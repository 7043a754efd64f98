using QWLib;
using QWData;
using UnityEngine;
namespace QWPacket {
    public partial class ReqGetCustomPic:ReqMsgBase
    {
        /// <summary>
        /// Asks for the player's own custom picture (type 1, as ReqSubmitCustomPic submits it).
        /// </summary>
        public ReqGetCustomPic()
        {
            FishStructs.HallGetPlayerPicRequest req = new FishStructs.HallGetPlayerPicRequest();
            req.type = 1;
            req.data = DataModule<DataUser>.Instance.uin.ToString();
            msg = req;
        }

        public void req(){
            // Sends the msg member as it stands on this class.
            Send(msg,ServerType.GAME_SERVER);
        }
    }
}
