/*
 * Turns a detail response into an OpActivityDetailModel, copying every sub-item row. It stores the
 * model in DataOpActivity by activity type, then raises RecvOpActiDetial carrying only the
 * activity id, so listeners read the full record from the dictionary.
 */
using QWLib;
using FishStructs;
using static QWLib.Utility;
using QWData;

namespace QWPacket
{
    public class RecvOpActiDetial : RecvMsgBase
    {
        public RecvOpActiDetial()
        { }

        protected override bool OnRecv()
        {
            FishStructs.protoOpActiDetialResponse protos = new FishStructs.protoOpActiDetialResponse(msgdata);
            OpActivityDetailModel data = new OpActivityDetailModel();
            data.acti_id = protos.acti_id;
            // Numeric codes go through EnumTool, with Unknow as the fallback for type and NoShelf
            // for status.
            data.type = EnumTool.GetEnumValue<OpActivityType>((int)protos.type, OpActivityType.Unknow);
            data.op_type = protos.op_type;
            data.status = EnumTool.GetEnumValue<OpActivityStatusType>((int)protos.status, OpActivityStatusType.NoShelf);
            data.title = protos.title;
            data.detial = protos.detial;
            data.rule_url = protos.rule_url;
            data.begin_time = protos.begin_time;
            data.end_time = protos.end_time;
            data.extra = protos.extra;
            for (int i = 0; i < protos.acti_data.Count; i++)
            {
                OperateActivityDataExModel temp = new OperateActivityDataExModel();
                FishStructs.OperateActivityDataEx dataExTemp = protos.acti_data[i];
                temp.acti_id = dataExTemp.acti_id;
                temp.postion = dataExTemp.postion;
                temp.note = dataExTemp.note;
                temp.status = dataExTemp.status;
                temp.complete_value = dataExTemp.complete_value;
                temp.target_value = dataExTemp.target_value;
                temp.rewardid = dataExTemp.rewardid;
                data.acti_data.Add(temp);
            }
            // Keyed by type, not by id: a later detail of the same type overwrites this one, and
            // details whose type falls back to Unknow share one slot. Storing happens before the
            // event so handlers can find the record.
            DataModule<DataOpActivity>.Instance.OpActivityDetailDic[data.type] = data;
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiDetial, data.acti_id);
            return true;
        }
    }
}
