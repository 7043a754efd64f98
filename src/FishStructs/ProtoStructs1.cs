/*
 * Defines request and response messages that each turn into and out of a ByteArray in a fixed
 * field order. Every class derives from MsgHead: packData writes the header through packHeader,
 * then its own fields, then packTail, while getData reads the header through getHeader and then
 * the same fields in the same order, with no tail read. The OpActi request classes set protocol_id
 * in their constructors, and the response classes offer a byte[] constructor that parses at once.
 * Lists travel as a uint count followed by each element's fields.
 */
using System;
using System.Collections.Generic;
namespace FishStructs
{
    /// <summary>
    /// Carries uin, acti_id and history_data in that order after the header. packData and getData
    /// must keep the same order, since the reader has no field tags to realign on.
    /// </summary>
    public class protoOpActiDoHistoryRequest : MsgHead
    {
        public protoOpActiDoHistoryRequest()
        {
            // protocol_id is set at construction, so it is already in place whenever packData
            // runs.
            protocol_id = (uint)MsgType.PROTO_OP_ACTI_DO_HISTORY_REQUEST;
        }

        public uint uin;
        public uint acti_id;
        public string history_data;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(acti_id);
            ba.write(history_data);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref acti_id);
            ba.read(ref history_data);
        }
    }
    public class protoOpActiDoHistoryResponse : MsgHead
    {
        public uint acti_id;
        public string history_result;
        public List<OperateActivityResult> do_result = new List<OperateActivityResult>();
        public protoOpActiDoHistoryResponse()
        {
        }

        /// <summary>
        /// Runs getData on the given bytes before returning, so the fields are filled straight
        /// away. do_result is already an empty list by then because field initializers run before
        /// the constructor body.
        /// </summary>
        public protoOpActiDoHistoryResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(acti_id);
            ba.write(history_result);
            // The element count goes out as a uint before the items. For two results the body is
            // acti_id, history_result, 2, then five fields per result, ten item values in all.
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
            // The count read here drives the loop, and a count of 0 leaves do_result as it was.
            // Entries are appended, so anything already in the list stays ahead of them.
            uint l_count = 0;
            ba.read(ref l_count);

            for (uint i = 0; i < l_count; ++i)
            {
                // A new OperateActivityResult is made for each entry. Its fields are read by ref
                // in the order packData wrote them: do_id, do_time, status, note, rewardid.
                OperateActivityResult info = new OperateActivityResult{};
                ba.read(ref info.do_id);
                ba.read(ref info.do_time);
                ba.read(ref info.status);
                ba.read(ref info.note);
            	ba.read(ref info.rewardid);
                do_result.Add(info);
            }            
        }
    }
    /// <summary>
    /// Same layout as the history request but with do_data as the payload: uin, acti_id, do_data.
    /// </summary>
    public class protoOpActiDoRequest : MsgHead
    {
        public protoOpActiDoRequest()
        {
            protocol_id = (uint)MsgType.PROTO_OP_ACTI_DO_REQUEST;
        }

        public uint uin;
        public uint acti_id;
        public string do_data;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(acti_id);
            ba.write(do_data);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref acti_id);
            ba.read(ref do_data);
        }
    }
    /// <summary>
    /// Reply with acti_id, a numeric result and a do_result string, read back in the order they are
    /// written.
    /// </summary>
    public class protoOpActiDoResponse : MsgHead
    {
        public uint acti_id;
        public uint result;
        public string do_result;
        public protoOpActiDoResponse()
        {
        }

        public protoOpActiDoResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(acti_id);
            ba.write(result);
            ba.write(do_result);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref acti_id);
            ba.read(ref result);
            ba.read(ref do_result);
        }
    }
    /// <summary>
    /// Holds only uin after the header.
    /// </summary>
    public class protoOpActiListRequest : MsgHead
    {
        public protoOpActiListRequest()
        {
            protocol_id = (uint)MsgType.PROTO_OP_ACTI_LIST_REQUEST;
        }

        public uint uin;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
    public class protoOpActiListResponse : MsgHead
    {
        public List<OpActivityInfo> acti_list = new List<OpActivityInfo>();
        public protoOpActiListResponse()
        {
        }

        public protoOpActiListResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // Each entry takes seven values after the count. Three entries give a count of 3
            // followed by 21 values, acti_id through enter, repeated per entry.
            ba.write((uint)acti_list.Count);
            foreach (OpActivityInfo item in acti_list)
            {
                ba.write(item.acti_id);
                ba.write(item.type);
                ba.write(item.opType);
                ba.write(item.title);
                ba.write(item.priority);
                ba.write(item.status);
                ba.write(item.enter);
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint l_count = 0;
            // A count of 0 yields an empty acti_list. Otherwise each entry is rebuilt field by
            // field in the packData order and appended.
            ba.read(ref l_count);

            for (uint i = 0; i < l_count; ++i)
            {
                OpActivityInfo info = new OpActivityInfo{};
                ba.read(ref info.acti_id);
                ba.read(ref info.type);
                ba.read(ref info.opType);
                ba.read(ref info.title);
                ba.read(ref info.priority);
                ba.read(ref info.status);
                ba.read(ref info.enter);
                acti_list.Add(info);
            }            
        }
    }
    /// <summary>
    /// Asks for notices of one activity: uin then acti_id.
    /// </summary>
    public class protoOpActiNoticeRequest : MsgHead
    {
        public protoOpActiNoticeRequest()
        {
            protocol_id = (uint)MsgType.PROTO_OP_ACTI_NOTICE_REQUEST;
        }

        public uint uin;
        public uint acti_id;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(acti_id);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref acti_id);
        }
    }
    public class protoOpActiNoticeResponse : MsgHead
    {
        public uint acti_id;
        /// <summary>
        /// Sent as acti_id, then a uint count, then one string per notice.
        /// </summary>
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
            uint l_count = 0;
            ba.read(ref l_count);

            for (uint i = 0; i < l_count; ++i)
            {
                // Each string starts as string.Empty and is replaced by the read before it is
                // added, so every loop pass adds exactly one element.
                string info = string.Empty;
                ba.read(ref info);
                notice_list.Add(info);
            }            
        }
    }
    /// <summary>
    /// Sends uin, acti_id, do_idlist and reward_data in that order. do_idlist is a single string
    /// rather than a counted list.
    /// </summary>
    public class protoOpActiRewardRequest : MsgHead
    {
        public protoOpActiRewardRequest()
        {
            protocol_id = (uint)MsgType.PROTO_OP_ACTI_REWARD_REQUEST;
        }

        public uint uin;
        public uint acti_id;
        public string do_idlist;
        public string reward_data;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(acti_id);
            ba.write(do_idlist);
            ba.write(reward_data);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref acti_id);
            ba.read(ref do_idlist);
            ba.read(ref reward_data);
        }
    }
    /// <summary>
    /// Unlike the request, the numeric result comes first here, then acti_id, do_idlist and
    /// rewardId. Reordering the fields here without doing the same on the other end would shift
    /// every value read after the change.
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
    /// <summary>
    /// Four uint fields (uin, isVisible, betting, bettingMode) are written and read in that order.
    /// The class defines no constructor of its own.
    /// </summary>
    public class protoPVPcreateRoomRequest : MsgHead
    {
        public uint uin;
        public uint isVisible;
        public uint betting;
        public uint bettingMode;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(isVisible);
            ba.write(betting);
            ba.write(bettingMode);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref isVisible);
            ba.read(ref betting);
            ba.read(ref bettingMode);
        }
    }
}
