/*
 * Merges the server's backpack list into the DataBackpack item list. Entries whose item id is
 * already present get their name, count, icon and display flag refreshed, and unknown ids become
 * new models. The list is then sorted, a props list request is sent, and a list-received event is
 * raised so listeners read the updated data.
 */
using System;
using QWLib;
using QWData;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvBackpackItemList : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            var recvMsg = new FishStructs.protoPackageListResponse(msgdata);
           
            for (int i = 0; i < recvMsg.packageList.Count; i++)
            {
                var item  =  recvMsg.packageList[i];
                BackpackItemInfoModel model = DataModule<DataBackpack>.Instance
                    .GetBackpackItemInfoModelByItemId(item.itemId);
               
                // Existing models keep their itemType and itemClass, because only these four
                // fields are overwritten before moving on.
                if(!model.IsNullOrDestroyed())
                {
                    model.itemName = item.itemName;
                    model.itemNum = item.num;
                    model.itemIcon = item.url;
                    model.dispaly = item.dispaly == 1;
                    continue;
                }

                model = new BackpackItemInfoModel();
                
                model.itemType = EnumTool.GetEnumValue<BackpackItemType>((int)item.label, BackpackItemType.Unknow);
                model.itemClass = EnumTool.GetEnumValue<ItemClass>((int)item.itemClass, ItemClass.Unknow);
                model.itemId = item.itemId;
                model.itemName = item.itemName;
                model.itemNum = item.num;
                model.itemIcon = item.url;
                model.dispaly = item.dispaly == 1;

                DataModule<DataBackpack>.Instance.backpackItemInfoModelList.Add(model);
            }
            // Sorting runs after all appends, so new items end up ordered by SortByItemId among
            // the existing ones.
            DataModule<DataBackpack>.Instance.backpackItemInfoModelList.Sort(BackpackItemInfoModel.SortByItemId);

            //请求道具信息
            MonoManagerBase <PropsManager, IPropsManager>.Instance.ReqPropsList();
            EventSystem.SendEvent(Event_Backpack.OnRecvBackpackItemInfoList, null);
            return true;
        }
    }
}
