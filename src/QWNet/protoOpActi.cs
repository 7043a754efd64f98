using System.Collections.Generic;
using FishStructs;

namespace QWNet
{
    /// <summary>
    /// One entry of an operating-activity history reply; read by RecvOpActiDoHistory.
    /// </summary>
    public class OperateActivityResult
    {
        public uint do_id;
        public uint do_time;
        public uint status;
        public string note;
        public uint rewardid;
    }

    /// <summary>
    /// PROTO_OP_ACTI_DO_HISTORY_RESPONSE: acti_id, history_result, then a uint count of
    /// OperateActivityResult entries.
    /// </summary>
    public class protoOpActiDoHistoryResponse : MsgHead
    {
        public uint acti_id;
        public string history_result;
        public List<OperateActivityResult> do_result = new List<OperateActivityResult>();

        public protoOpActiDoHistoryResponse()
        {
        }

        public protoOpActiDoHistoryResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(acti_id);
            ba.write(history_result);
            ba.write((uint)do_result.Count);
            foreach (OperateActivityResult item in do_result)
            {
                ba.write(item.do_id);
                ba.write(item.do_time);
                ba.write(item.status);
                ba.write(item.note);
                ba.write(item.rewardid);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref acti_id);
            ba.read(ref history_result);
            uint count = 0;
            ba.read(ref count);
            for (uint i = 0; i < count; i++)
            {
                OperateActivityResult item = new OperateActivityResult();
                ba.read(ref item.do_id);
                ba.read(ref item.do_time);
                ba.read(ref item.status);
                ba.read(ref item.note);
                ba.read(ref item.rewardid);
                do_result.Add(item);
            }
        }
    }

    /// <summary>
    /// PROTO_OP_ACTI_NOTICE_RESPONSE: acti_id, then a uint count of notice strings.
    /// </summary>
    public class protoOpActiNoticeResponse : MsgHead
    {
        public uint acti_id;
        public List<string> notice_list = new List<string>();

        public protoOpActiNoticeResponse()
        {
        }

        public protoOpActiNoticeResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(acti_id);
            ba.write((uint)notice_list.Count);
            foreach (string item in notice_list)
            {
                ba.write(item);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref acti_id);
            uint count = 0;
            ba.read(ref count);
            for (uint i = 0; i < count; i++)
            {
                string item = string.Empty;
                ba.read(ref item);
                notice_list.Add(item);
            }
        }
    }

    /// <summary>
    /// PROTO_OP_ACTI_REWARD_RESPONSE: result, acti_id, do_idlist, rewardId.
    /// </summary>
    public class protoOpActiRewardResponse : MsgHead
    {
        public uint result;
        public uint acti_id;
        public string do_idlist;
        public uint rewardId;

        public protoOpActiRewardResponse()
        {
        }

        public protoOpActiRewardResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(acti_id);
            ba.write(do_idlist);
            ba.write(rewardId);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref acti_id);
            ba.read(ref do_idlist);
            ba.read(ref rewardId);
        }
    }
}
