/*
 * Builds a detail request for one item id, stamps it with the current user's uin from DataUser,
 * and sends it to the game server.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class ReqBackpackItemInfoDetail : ReqMsgBase
    {
        /// <summary>
        ///  发送请求
        /// </summary>
        public  void Request( uint itemId)
        {
            FishStructs.protoPackageItemInfoRequest msg = new FishStructs.protoPackageItemInfoRequest();
    
            msg.uin  = DataModule<DataUser>.Instance.uin;
            msg.itemId = itemId;
            Send(msg,ServerType.GAME_SERVER);
        }
    }
}
