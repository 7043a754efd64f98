/*
 * Decodes a received currency reply from msgdata and hands the whole response to the account
 * manager; OnRecv always reports the message handled.
 */
using QWLib;
using UnityEngine;

namespace QWPacket
{
    public class RecvUserCurrency:QWLib.RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.UserCurrencyRespone tRet = new FishStructs.UserCurrencyRespone(this.msgdata);
            ManagerBase<AccountManger, IAccountManger>.Instance.SetUserCurrencyRespone(tRet);
            return true;
        }
    }
}
