/*
 * VIP recharge lookup: items by id, a per-type server data check, and cached or fresh item
 * requests answered through a callback.
 */
using QWData;
using QWLib;

public interface IVipRechargeManager
{
    bool HasServerData(QWData.VipRechargeType type);
    VipRechargeItem getVipRechargeItem(int rechargeId);
    void ReqVipRechargeItems(VipRechargeType type, bool useCache, OnVipRechargeItemsGotten gottonCallback);
}
