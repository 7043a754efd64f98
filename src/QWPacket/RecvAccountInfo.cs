/*
 * Updates the local player's wallet from an account response, accepting it only when its uin
 * matches the local player.
 */
using FishStructs;
using QWLib;
using QWPacket;

using UnityEngine;
namespace QWPacket
{
public class RecvAccountInfo : RecvMsgBase
{
  protected override bool OnRecv()
  {
        AccountRespone responeInfo;
        responeInfo  = new FishStructs.AccountRespone(msgdata);
        if(ManagerBase<AccountManger, IAccountManger>.Instance.IsSelf(responeInfo.uin))//自己的数据
        {
          // Type 1 sets the carried coin and type 2 sets the bank coin; any other type changes
          // nothing but still returns true.
          switch(responeInfo.type)
          {
              case 1:
                    ManagerBase<AccountManger, IAccountManger>.Instance.SetCoin(responeInfo.number);
                    break;
                case 2:
                    ManagerBase<AccountManger, IAccountManger>.Instance.SetBankCoin(responeInfo.number);
                    break;
          }
          return true;
        }
        // Data for another player is left untouched and reported with false.
        return false;
    }
}
}
