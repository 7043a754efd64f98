/*
 * Converts a present record reply into a PresentPropsInfo list for the UI. The overall recordType
 * comes from the message type, while each entry's direction comes from the sign of its count.
 * Counts are stored as positive numbers before the whole list is sent as
 * recvPresentBarbetteRecordNotify.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvPresentRecord : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoPresentRecordResponseV1 recvMsg = new FishStructs.protoPresentRecordResponseV1(msgdata);
            
            var result = new PresentPropsInfo();

            result.recordType = (PresentRecodeType)recvMsg.type;

            for (int i = 0; i < recvMsg.infoList.Count; i++)
            {
                var record = new PresentPropsRecordInfo();
                record.itemTypeId = recvMsg.infoList[i].itemTypeId;
                record.uin = recvMsg.infoList[i].uin;

                int _num = recvMsg.infoList[i].num;

                // A count of 0 or more makes a receive record, and a negative count such as -3
                // makes a give record stored with num 3.
                if (recvMsg.infoList[i].num >= 0)
                {
                    record.recordType = PresentRecodeType.Type_Receive;
                }
                else
                {
                    _num = -1*_num;
                    record.recordType = PresentRecodeType.Type_Give;
                }

                record.num = _num;
                record.time = recvMsg.infoList[i].time;
                record.param = recvMsg.infoList[i].reserve1;
                record.nick = recvMsg.infoList[i].nick;

                result.infoList.Add(record);
            }
       
            EventSystem.SendEvent(Event_UI.recvPresentBarbetteRecordNotify,result);
            return true;
        }
    }
}
