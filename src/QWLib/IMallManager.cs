/*
 * Mall contract: one limit request and a getter for the exchangeable amount.
 */
using UnityEngine;
namespace QWLib
{
    public interface IMallManager
    {
        void ReqIAlnonixLimit();

		/// <summary>
		/// 获得可以兑换的点卷
		/// </summary>
		uint getSyncCoin();
    }
}
