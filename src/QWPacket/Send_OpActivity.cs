/*
 * Builds the client requests for operational activities, each stamped with the current user's uin
 * from DataUser. ReqOpActiList only stores its message in msg in the constructor. The other five
 * build a fresh message in Req and send it to the game server.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    /// <summary>
    /// 获取支持操作的活动列表
    /// </summary>
    public class ReqOpActiList : ReqMsgBase
    {
        /// <summary>
        /// The uin is read at construction time, and nothing is sent here; the message waits in
        /// msg.
        /// </summary>
        public ReqOpActiList()
        {
            protoOpActiListRequest tmpMsg = new protoOpActiListRequest();
            tmpMsg.uin = DataUser.Instance.uin;
            msg = tmpMsg;
        }
    }

    /// <summary>
    /// 获取活动详情
    /// </summary>
    public class ReqOpActiDetial : ReqMsgBase
    {
        /// <summary>
        /// A new message is built on every call and no state is kept, so one instance can be reused
        /// for several ids.
        /// </summary>
        public void Req(uint id)
        {
            protoOpActiDetialRequest tmpMsg = new protoOpActiDetialRequest();
            tmpMsg.uin = DataUser.Instance.uin;
            tmpMsg.acti_id = id;
            Send(tmpMsg, ServerType.GAME_SERVER);
        }
    }

    /// <summary>
    /// 请求运营活动操作
    /// </summary>
    public class ReqOpActiDo : ReqMsgBase
    {
        /// <summary>
        /// doData defaults to empty, so passing only the id sends the operation with empty do_data.
        /// </summary>
        public void Req(uint id, string doData = "")
        {
            protoOpActiDoRequest tmpMsg = new protoOpActiDoRequest();
            tmpMsg.uin = DataUser.Instance.uin;
            tmpMsg.acti_id = id;
            tmpMsg.do_data = doData;
            Send(tmpMsg, ServerType.GAME_SERVER);
        }
    }

    /// <summary>
    /// 请求运营活动操作详细信息
    /// </summary>
    public class ReqOpActiDoHistory : ReqMsgBase
    {
        /// <summary>
        /// history_data also defaults to empty and is sent as given.
        /// </summary>
        public void Req(uint id, string history_data = "")
        {
            protoOpActiDoHistoryRequest tmpMsg = new protoOpActiDoHistoryRequest();
            tmpMsg.uin = DataUser.Instance.uin;
            tmpMsg.acti_id = id;
            tmpMsg.history_data = history_data;
            Send(tmpMsg, ServerType.GAME_SERVER);
        }
    }

    /// <summary>
    /// 查询运营活动用户相关数据信息
    /// </summary>
    public class ReqOpActiNotice : ReqMsgBase
    {
        public void Req(uint id)
        {
            protoOpActiNoticeRequest tmpMsg = new protoOpActiNoticeRequest();
            tmpMsg.uin = DataUser.Instance.uin;
            tmpMsg.acti_id = id;
            Send(tmpMsg, ServerType.GAME_SERVER);
        }
    }
    /// <summary>
    /// 运营活动领取奖励
    /// </summary>
    public class ReqOpActiReward : ReqMsgBase
    {
        /// <summary>
        /// Both strings are copied into the message unchanged; nothing here checks their format.
        /// </summary>
        public void Req(uint id, string doIdList, string rewardData)
        {
            protoOpActiRewardRequest tmpMsg = new protoOpActiRewardRequest();
            tmpMsg.uin = DataUser.Instance.uin;
            tmpMsg.acti_id = id;
            tmpMsg.do_idlist = doIdList;
            tmpMsg.reward_data = rewardData;
            Send(tmpMsg, ServerType.GAME_SERVER);
        }
    }
}
