/*
 * Stores the queried ID number, name and status in the real-name data module, then raises a UI
 * event.
 */
using FishStructs;
using QWData;
using UnityEngine;
using QWPacket;
using QWLib;

public class RecvIdentificationStatus : RecvMsgBase
{

    protected override bool OnRecv()
    {
         protoHallQueryIdInfoResponse _Temp = new protoHallQueryIdInfoResponse(msgdata);
         DataModule<DataRealName>.Instance.addData(_Temp.idNo, _Temp.name, (int)_Temp.status);
         // The event follows addData, so listeners read the updated entry.
         EventSystem.SendEvent(Event_UI.OnRecvAuthenticationStatus, null);
        return true;
    }
}
