namespace QWPacket
{
    using FishStructs;
    using QWData;
    using QWLib;

    public class ReqQueryNewUserGift : ReqMsgBase
    {
        public void req()
        {
            protoNewUserGiftStatusRequest request = new protoNewUserGiftStatusRequest
            {
                uin = DataModule<DataUser>.Instance.uin
            };
            // Sends only the player's uin; the reply is handled by RecvQueryNewUserGift.
            base.Send(request, ServerType.GAME_SERVER);
        }
    }
}
