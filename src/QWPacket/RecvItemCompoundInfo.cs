/*
 * Appends each material requirement record from the server to DataProps' ItemCompoundNeedInfoList,
 * mapping three material ids and their counts per target item type.
 */
using QWLib;
using QWData;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvItemCompoundInfo:RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoItemCompoundInfoResponse recvMsg = new FishStructs.protoItemCompoundInfoResponse(msgdata);

            for(int i = 0; i < recvMsg.infoList.Count; i++)
            {
                var item = recvMsg.infoList[i];
                var compoundItem = new ItemCompoundNeedInfo();

                compoundItem.itemTypeId = item.itemTypeId;
                compoundItem.material1 = item.Material1;
                compoundItem.num1 = item.MtrNum1;
                compoundItem.material2 = item.Material2;
                compoundItem.num2 = item.MtrNum2;
                compoundItem.material3 = item.Material3;
                compoundItem.num3 = item.MtrNum3;

                // The list is only appended to here, never cleared, so receiving this reply twice
                // adds repeated entries for the same itemTypeId.
                DataModule<DataProps>.Instance.ItemCompoundNeedInfoList.Add(compoundItem);
            }

            return true;
        }
    }
}
