namespace QWPacket
{
    using FishStructs;
    using QWData;
    using QWLib;

    public class ReqQueryNewUserGift : ReqMsgBase
    {
        /// <summary>
        /// Sets msg for the send queued after login, which calls Send(ServerType) on a new
        /// instance.
        /// </summary>
        public ReqQueryNewUserGift()
        {
            msg = new protoNewUserGiftStatusRequest { uin = DataModule<DataUser>.Instance.uin };
        }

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
