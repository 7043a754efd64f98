/*
 * Prepares a gift-shop login request with the current user's uin in msg when constructed; nothing
 * here sends it.
 */
using QWLib;
namespace QWPacket
{
    public class ReqAccessToken:ReqMsgBase
    {
        public ReqAccessToken()
        {
            FishStructs.GiftShopLoginRequest req = new FishStructs.GiftShopLoginRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            msg = req;
        }
    }
}
