/*
 * Parses an account-info update response and passes it unchanged to the account manager's
 * RecvChgAutographInfo.
 */
using FishStructs;
using QWData;
using UnityEngine;
using QWPacket;
using QWLib;

public class RecvChgAutographInfo  : RecvMsgBase
{
    protected override bool OnRecv()
    {
        protoHallUpdateAcctInfoResponse _ResponInfo = new protoHallUpdateAcctInfoResponse(msgdata);
        ManagerBase<AccountManger, IAccountManger>.Instance.RecvChgAutographInfo(_ResponInfo);
        return true;
    }
}
