/*
 * Handles the server's activity-list response. It rebuilds the shared DataOpActivity list from
 * scratch, then raises RecvOpActiList so listeners can read the new list.
 */
using FishStructs;
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
    /// <summary>
    /// 获取支持操作的活动列表返回
    /// </summary>
    public class RecvOpActiList : RecvMsgBase
    {
        override protected bool OnRecv()
        {
            protoOpActiListResponse tmpMsg = new protoOpActiListResponse(msgdata);
            // Clearing first makes the list mirror only the latest response; an empty response
            // leaves it empty.
            DataOpActivity.Instance.OpActivityList.Clear();
            for (int i = 0; i < tmpMsg.acti_list.Count; i++)
            {
                OpActivityInfoModel opActivityInfo = new OpActivityInfoModel();
                opActivityInfo.ActivityId = tmpMsg.acti_list[i].acti_id;
                // Each enum field is cast to int and passed to EnumTool with a fallback value:
                // Unknow for type, EnterActivityList for entry and NoShelf for status.
                opActivityInfo.Type = EnumTool.GetEnumValue<OpActivityType>((int)tmpMsg.acti_list[i].type, OpActivityType.Unknow);
                opActivityInfo.enterType = EnumTool.GetEnumValue<OpActivityEnterType>((int)tmpMsg.acti_list[i].enter, OpActivityEnterType.EnterActivityList);
                opActivityInfo.Title = tmpMsg.acti_list[i].title;
                opActivityInfo.Status = EnumTool.GetEnumValue<OpActivityStatusType>((int)tmpMsg.acti_list[i].status, OpActivityStatusType.NoShelf);
                opActivityInfo.Priority = tmpMsg.acti_list[i].priority;
                opActivityInfo.OpType = tmpMsg.acti_list[i].opType;
                DataOpActivity.Instance.OpActivityList.Add(opActivityInfo);
            }
            // The event is sent after the loop, so listeners only see the complete list.
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiList, null);
            return true;
        }
    }
}
