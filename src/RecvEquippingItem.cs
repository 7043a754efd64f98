/*
 * Handles the reply to an equip request and hides the wait indicator. On result 0 it sets the
 * equipped barbette type from itemTypeId when type is 1, and to TYPE_UNKNOWN otherwise. The result
 * code is broadcast in every case.
 */
using QWData;
using QWLib;
using static QWLib.Utility;

public class RecvEquippingItem : RecvMsgBase
{
    protected override bool OnRecv()
    {
        WaitWindow.Instance.hide();
        FishStructs.protoItemWearResponseV1 info = new FishStructs.protoItemWearResponseV1(msgdata);
        if (info.result == 0)
        {
            if (info.type == 1)
            {
                DataModule<DataProps>.Instance.EquipBarbetteType = ((int) info.itemTypeId).GetEnumValue(PropsType.TYPE_UNKNOWN);
            }
            else
            {
                DataModule<DataProps>.Instance.EquipBarbetteType = PropsType.TYPE_UNKNOWN;
            }
        }
        EventSystem.SendEvent(Event_UI.recvEquippingItem, info.result);
        return true;
    }
}
