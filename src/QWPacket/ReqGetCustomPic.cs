using QWLib;
using QWData;
using UnityEngine;
namespace QWPacket {
    public partial class ReqGetCustomPic:ReqMsgBase
    {
        public void req(){
            // Sends the msg member as it stands on this class.
            Send(msg,ServerType.GAME_SERVER);
        }
    }
}
