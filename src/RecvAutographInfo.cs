/*
 * Parses an account-info query response and hands the whole object to the account manager's
 * SetAutographInfo.
 */
using FishStructs;
using QWData;
using UnityEngine;
using QWPacket;
using QWLib;

public class RecvAutographInfo : RecvMsgBase
{
    protected override bool OnRecv()
    {
        protoQueryAcctInfoResponse _ResponInfo = new protoQueryAcctInfoResponse(msgdata);
        ManagerBase<AccountManger, IAccountManger>.Instance.SetAutographInfo(_ResponInfo);
        return true;
    }
}
