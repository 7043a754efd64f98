/*
 * Decodes the server's count of one item type in the backpack and stores it in ItemsManager under
 * that type id.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvBackpackItemCount : RecvMsgBase
    {
        public RecvBackpackItemCount()
        {
        }

        protected override bool OnRecv()
        {
            protoQueryPackageItemNumResponse msg = new protoQueryPackageItemNumResponse(msgdata);


            ItemsManager.Instance.SetBackpackItemCount(msg.itemTypeId, msg.num);

            return true;
        }
    }
}
