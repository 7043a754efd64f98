/*
 * Applies a server notice of changed item counts: each entry's count overwrites itemNum on the
 * backpack model found for its itemTypeId. Entries without a model are skipped, and the message
 * always reports as handled.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvBackpackItemCountChange : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            protoPackageInfoChangeNotify body = new protoPackageInfoChangeNotify(this.msgdata);
            for (int i = 0; i < body.packageList.Count; i++)
            {
                PackageInfo info = body.packageList[i];
                QWData.BackpackItemInfoModel model =
                    QWData.DataModule<QWData.DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(info.itemTypeId);
                if (model != null)
                {
                    model.itemNum = info.num;
                }
            }

            return true;
        }
    }
}
