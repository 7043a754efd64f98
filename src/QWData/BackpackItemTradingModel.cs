/*
 * Pairs a backpack item with a flag telling whether the trade is a sale.
 */
using UnityEngine;

namespace QWData
{
    public class BackpackItemTradingModel
    {
        public bool isSell;
        public BackpackItemInfoModel backpackInfoModel;
    }
}
