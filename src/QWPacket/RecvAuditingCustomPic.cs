/*
 * Handles a hall custom-picture audit result by requesting the custom picture again when the flag
 * is 0 or 2.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvAuditingCustomPic : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            HallAuditingCustomPicRespone respone = new HallAuditingCustomPicRespone(msgdata);
            if (respone.flag == 0)
            {
                ReqGetCustomPic.GetNewItem<ReqGetCustomPic>().req();
            }
            else if (respone.flag == 2)
            {
                ReqGetCustomPic.GetNewItem<ReqGetCustomPic>().req();
            }
            // Any other flag value sends no request.
            return true;
        }
    }
}
