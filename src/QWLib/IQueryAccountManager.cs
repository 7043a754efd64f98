/*
 * Declares the query kinds, and a contract that queries login or reset accounts and logs in with a
 * queried account.
 */
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    public enum QueryAccountType
    {
        None,

        Guest,
        Mobile,
        ResetPwd
    }

	public interface IQueryAccountManager
	{
		bool QueryLoginAccount (LoginAccount account);

        bool QueryResetAccount(string phoneNum);

        void AccountLogin(QueryAccountInfo account);


    }
}
