/*
 * Reacts to a server notice that fish dropped items. Each listed fish plays its item-catch
 * reaction for the catching user. When that user is the local player, a toast names the fish, the
 * count and the item.
 */
using QWData;
using QWLib;
using LanvoVex;
using UnityEngine;

namespace QWPacket
{
    public class RecvGetItem : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoFishGainItemsNotify fishItem = new FishStructs.protoFishGainItemsNotify(this.msgdata);
            for (int index = 0; index < fishItem.hitData.Count; ++index)
            {
                var hitData = fishItem.hitData[index];
                // Each entry re-checks the controller, scene and fish managers, and a missing
                // manager or a fish that is not found skips just that entry.
                if (GameController.Instance.IsNullOrDestroyed())
                {
                    continue;
                }
                if (GameController.getSceneMgr().IsNullOrDestroyed())
                {
                    continue;
                }
                if (GameController.getSceneMgr().FishMgr.IsNullOrDestroyed())
                {
                    continue;
                }
                IGameFish fish = GameController.getSceneMgr().FishMgr.getFish(hitData.fishid, false);
                if (fish.IsNullOrDestroyed())
                {
                    continue;
                }
                fish.onItemCatched(fishItem.uin, (int)hitData.itemTypeId, (int)hitData.num);
                if (fishItem.uin == DataModule<DataUser>.Instance.uin)
                {
                    notify(fish.data.config.Name, hitData.itemTypeId, hitData.num);
                }
            }
            return true;
        }

        /// <summary>
        /// Looks the item up in the backpack data; when there is no item info it only logs an
        /// error, so no toast appears. The format string receives the fish name, count and item
        /// name in that order.
        /// </summary>
        private void notify(string name, uint itemTypeId, uint num)
        {
            string content;
            var item = DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(itemTypeId);
            if (item == null)
            {
                QWDebug.Error($"Hit {name} down {itemTypeId} no info");
            }
            else
            {
                content = string.Format(LanguageManager.getValueEx(10190036), name, num, item.itemName);
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(content);
            }
        }
    }
}
