/*
 * Plain data record for one item's catalogue details: name, description, image URL, and buy and
 * sell prices with their currency types. ItemsManager caches these keyed by itemTypeId, and
 * minPresentNum starts at 1.
 */
using UnityEngine;
using QWData;

namespace QWLib
{
    public class ItemInfoModel
    {
        public uint itemId;
        public uint itemTypeId;
        public string itemName;
        public ItemClass itemClass;
        public string pngUrl;
        public string itemDesc;
        public uint buyPrice;
        public uint buyCurrencyType;
        public uint sellPrice;
        public uint sellCurrencyType;
        public uint minPresentNum = 1;
        public uint lifeCycle;
        public uint reverse2;
        public uint reverse3;
        public string reverse4;
        public string reverse5;
        public string reverse6;
    }
}
