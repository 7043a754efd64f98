/*
 * Requests the exchange list and exchanges a quantity of one item by id.
 */
using UnityEngine;

namespace QWLib
{
    public interface IExchangeManager
    {
        void ReqExchangeList();
        void ReqExchangeItem(int exchangeId, uint quantity);
    }
}
