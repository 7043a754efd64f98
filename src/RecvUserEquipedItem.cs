/*
 * Rebuilds the equipped-item store from the server's list. The store is cleared, and each entry is
 * copied into a GunItemEquipInfo, stamped with the local receive time in ticks and added under its
 * itemTypeId. An entry with status 1 also sets the equipped barbette type. A list event is sent
 * after all entries are stored.
 */
using System;
using QWData;
using QWLib;
using static QWLib.Utility;
using UnityEngine;

public class RecvUserEquipedItem : QWLib.RecvMsgBase
{
    protected override bool OnRecv()
    {
        FishStructs.protoUserWearedItemsResponse response =
           new FishStructs.protoUserWearedItemsResponse(msgdata);

        DataModule<DataGunEquip>.Instance.Clear();

        foreach (FishStructs.WearedItemInfo info in response.infoList)
        {
            GunItemEquipInfo gItemEquipInfo = new GunItemEquipInfo();
            gItemEquipInfo.itemTypeId = info.itemTypeId;
            gItemEquipInfo.leftTime = info.leftTime;
            gItemEquipInfo.status = info.status;
            gItemEquipInfo.reverse2 = info.reverse2;
            if (gItemEquipInfo.status == 1)
            {
                DataModule<DataProps>.Instance.EquipBarbetteType = ((int) info.itemTypeId).GetEnumValue(PropsType.TYPE_UNKNOWN);
            }
            
            gItemEquipInfo.recvTime = System.DateTime.Now.Ticks;
            DataModule<DataGunEquip>.Instance.AddData(gItemEquipInfo.itemTypeId, gItemEquipInfo); 
        }
        EventSystem.SendEvent(Event_UI.recvUserGunEquipList);       
        return true;
    }
}
