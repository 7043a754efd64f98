/*
 * Backpack requests to buy, sell and list items; by default the list fetches everything, with type
 * Unknow from page 0. Item detail comes back through an OnRecvBackpackItemInfoDetailFunc callback,
 * not a return value, and SetBackpackItemInfoDetail stores a detail model.
 */
using QWData;

namespace QWLib
{ 
    public interface IBackpackManager
    {
        //购买背包类道具
        void ReqBuyBackpackItem(uint itemTypeId, uint itemNum);

        //  出售背包类道具
        void ReqSellBackpackItem(uint itemTypeId, uint itemNum);

        //  请求背包道具信息列表
        void ReqBackpackItemInfoList(bool getAll = true, BackpackItemType itemType = BackpackItemType.Unknow, uint page = 0);

        void GetBackpackItemInfoDetailModel(uint itemId, OnRecvBackpackItemInfoDetailFunc func);

        void SetBackpackItemInfoDetail(BackpackItemInfoDetailModel model);
    }
}
