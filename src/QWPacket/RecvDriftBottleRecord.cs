/*
 * Decodes a drift bottle record response into a RecordDataModel. Each record's fields are copied
 * into a RecordItemData tagged with the response type, and the model is handed to the drift bottle
 * manager's RecvRecord before base handling.
 */
using System.Collections.Generic;
using FishStructs;

namespace QWPacket
{
    public class RecvDriftBottleRecord : QWLib.RecvMsgBase
    {
        public RecvDriftBottleRecord()
        {
        }

        protected override bool OnRecv()
        {
            protoDriftBottleRecordResponse recv = new protoDriftBottleRecordResponse(msgdata);
            msgBody = recv;

            QWData.RecordDataModel bottleData = new QWData.RecordDataModel();
            List<QWData.RecordItemData> modelList = new List<QWData.RecordItemData>();
            bottleData.type = recv.type;

            // When this check fails, the model keeps an empty recordList rather than null, and the
            // manager is still called.
            if (!Extension.IsNullOrDestroyed(recv.vecBottleRecord) && recv.vecBottleRecord.Count > 0)
            {
                foreach (var item in recv.vecBottleRecord)
                {
                    QWData.RecordItemData data = new QWData.RecordItemData();
                    data.id             = item.id;
                    data.uin            = item.uin;
                    data.nick           = item.nick;
                    data.pwd            = item.pwd;
                    data.time           = item.time;
                    data.status         = item.status;
                    // Every entry gets the response-level type rather than a type of its own.
                    data.type           = recv.type;
                    // Only the first bottle item is read; an entry with an empty item list keeps
                    // the default item fields.
                    if (item.vecBottleItem != null && item.vecBottleItem.Count > 0)
                    {
                        data.itemType       = item.vecBottleItem[0].type;
                        data.itemNum        = item.vecBottleItem[0].num;
                        data.itemId         = item.vecBottleItem[0].id;
                    }
                    // curChangePwdCount is the used-change count that the password window
                    // subtracts from the maximum.
                    data.curChangePwdCount   = item.curChangePwdCount;
                    modelList.Add(data);
                }
            }

            bottleData.recordList = modelList;

            QWLib.MonoManagerBase<QWLib.DriftBottleManager, QWLib.IDriftBottleManager>.Instance.RecvRecord(bottleData);

            return base.OnRecv();
        }
    }
}
