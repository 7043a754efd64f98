using FishStructs;
using QWData;
using QWLib;
using QWLib.Utility;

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
            // The list is cleared before the loop, so after each reply it holds only the
            // activities in that reply, and an empty reply leaves it empty.
            DataOpActivity.Instance.OpActivityList.Clear();
            for (int i = 0; i < tmpMsg.acti_list.Count; i++)
            {
                OpActivityInfoModel opActivityInfo = new OpActivityInfoModel();
                opActivityInfo.ActivityId = tmpMsg.acti_list[i].acti_id;
                // Type codes not found in the enum fall back to Unknow instead of throwing; status
                // falls back to NoShelf and entry to EnterActivityList in the same way.
                opActivityInfo.Type = EnumTool.GetEnumValue<OpActivityType>((int)tmpMsg.acti_list[i].type, OpActivityType.Unknow);
                opActivityInfo.enterType = EnumTool.GetEnumValue<OpActivityEnterType>((int)tmpMsg.acti_list[i].enter, OpActivityEnterType.EnterActivityList);
                opActivityInfo.Title = tmpMsg.acti_list[i].title;
                opActivityInfo.Status = EnumTool.GetEnumValue<OpActivityStatusType>((int)tmpMsg.acti_list[i].status, OpActivityStatusType.NoShelf);
                opActivityInfo.Priority = tmpMsg.acti_list[i].priority;
                opActivityInfo.OpType = tmpMsg.acti_list[i].opType;
                DataOpActivity.Instance.OpActivityList.Add(opActivityInfo);
            }
            // The event is sent only after the list is fully rebuilt, so listeners that read
            // OpActivityList see the whole new list.
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiList, null);
            return true;
        }
    }

    /// <summary>
    /// 运营活动操作返回
    /// </summary>
    public class RecvOpActiDoHistory : RecvMsgBase
    {
        override protected bool OnRecv()
        {
            protoOpActiDoHistoryResponse tmpMsg = new protoOpActiDoHistoryResponse(msgdata);
            // A new model is built for each reply and passed with the event; nothing is kept in
            // DataOpActivity.
            var model = new OpActivityDoHistoryModel();
            model.acti_id = tmpMsg.acti_id;
            for (int i = 0; i < tmpMsg.do_result.Count; i++)
            {
                OperateActivityResult result = new OperateActivityResult();
                result.status = tmpMsg.do_result[i].status;
                result.do_id = tmpMsg.do_result[i].do_id;
                result.rewardid = tmpMsg.do_result[i].rewardid;
                result.note = tmpMsg.do_result[i].note;
                result.do_time = tmpMsg.do_result[i].do_time;
                model.do_result.Add(result);
            }
            // The raw history string is passed on unparsed; listeners decode it.
            model.history_result = tmpMsg.history_result;            
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiDoHistory,model);    
            return true;
        }
    }

    /// <summary>
    /// 服务器通知运营活动更新信息
    /// </summary>
    public class RecvOpActiNotice : RecvMsgBase
    {
        override protected bool OnRecv()
        {
            protoOpActiNoticeResponse tmpMsg = new protoOpActiNoticeResponse(msgdata);            
            var model = new OpActivityNoticeModel();
            model.acti_id = tmpMsg.acti_id;
            // Notice strings are copied into the model's own list, so later changes to the message
            // list do not reach it.
            model.notice_list.AddRange(tmpMsg.notice_list);
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiNotice, model);
            return true;
        }
    }

    /// <summary>
    /// 运营活动领取奖励返回
    /// </summary>
    public class RecvOpActiReward : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            protoOpActiRewardResponse tmpMsg = new protoOpActiRewardResponse(msgdata);

            var model = new OpActivityRewardModel();
            model.acti_id = tmpMsg.acti_id;
            // The id list comes back as the single string sent in ReqOpActiReward and is not split
            // here.
            model.do_idlist = tmpMsg.do_idlist;
            model.result = tmpMsg.result;    
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiReward, model);
            return true;
        }
    }
}
