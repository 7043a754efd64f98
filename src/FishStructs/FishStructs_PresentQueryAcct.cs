/*
 * Defines wire messages for sending presents, listing present records, querying account info, the
 * coin-giving dictionary and the reward dictionary. Each class extends MsgHead and overrides
 * packData and getData. packData writes the header, then the fields in a fixed order, then the
 * tail. getData reads the header and then the same fields in the same order, so the field order in
 * the two methods must always match. Lists go on the wire as a uint count followed by each item's
 * fields in sequence.
 */
using System.Collections.Generic;

namespace FishStructs
{
    /// <summary>
    /// Record response body: a type, then a counted list of records, each written as uin, nick,
    /// time and num.
    /// </summary>
    public class protoPresentRecordResponse : MsgHead
    {
        public uint type;
        public List<PresentRecordInfo> infoList = new List<PresentRecordInfo>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(type);
            // The count goes out before the items so the reader knows how many records follow;
            // with three records the stream holds 3 and then twelve field values.
            uint num = (uint)infoList.Count;
            ba.write(num);
            foreach (PresentRecordInfo presentRecordInfo in infoList)
            {
                ba.write(presentRecordInfo.uin);
                ba.write(presentRecordInfo.nick);
                ba.write(presentRecordInfo.time);
                ba.write(presentRecordInfo.num);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint num = 0u;
            getHeader(ba);
            ba.read(ref type);
            ba.read(ref num);
            // Each decoded record is appended to infoList, so entries already in the list stay in
            // front of the decoded ones.
            for (uint i = 0u; i < num; i++)
            {
                PresentRecordInfo presentRecordInfo = new PresentRecordInfo();
                ba.read(ref presentRecordInfo.uin);
                ba.read(ref presentRecordInfo.nick);
                ba.read(ref presentRecordInfo.time);
                ba.read(ref presentRecordInfo.num);
                infoList.Add(presentRecordInfo);
            }
        }
    }
    /// <summary>
    /// Same layout as protoPresentRecordResponse, but each record has itemTypeId and reserve1 after
    /// the first four fields. Bytes written by one class cannot be read by the other.
    /// </summary>
    public class protoPresentRecordResponseV1 : MsgHead
    {
        public uint type;
        public List<PresentRecordInfoV1> infoList = new List<PresentRecordInfoV1>();

        public protoPresentRecordResponseV1()
        {
        }

        /// <summary>
        /// Decodes straight away, so the data array must begin with the message header, not a body.
        /// </summary>
        public protoPresentRecordResponseV1(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        /// <summary>
        /// Writes the record count before the records, as the plain response does, but each record
        /// here is six fields wide.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(type);
            uint num = (uint)infoList.Count;
            ba.write(num);
            foreach (PresentRecordInfoV1 presentRecordInfoV in infoList)
            {
                ba.write(presentRecordInfoV.uin);
                ba.write(presentRecordInfoV.nick);
                ba.write(presentRecordInfoV.time);
                ba.write(presentRecordInfoV.num);
                ba.write(presentRecordInfoV.itemTypeId);
                ba.write(presentRecordInfoV.reserve1);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint num = 0u;
            getHeader(ba);
            ba.read(ref type);
            ba.read(ref num);
            for (uint i = 0u; i < num; i++)
            {
                PresentRecordInfoV1 presentRecordInfoV = new PresentRecordInfoV1();
                ba.read(ref presentRecordInfoV.uin);
                ba.read(ref presentRecordInfoV.nick);
                ba.read(ref presentRecordInfoV.time);
                ba.read(ref presentRecordInfoV.num);
                ba.read(ref presentRecordInfoV.itemTypeId);
                ba.read(ref presentRecordInfoV.reserve1);
                infoList.Add(presentRecordInfoV);
            }
        }
    }
    public class protoPresentRequest : MsgHead
    {
        public protoPresentRequest()
        {
            // Every new request is tagged with the PRESENT_REQUEST type id, so callers only fill
            // in the body fields.
            protocol_id = (uint)MsgType.PRESENT_REQUEST;
        }

        public uint uin;
        public uint targetUin;
        public uint type;
        /// <summary>
        /// Each PresentInfo is sent as an id and num pair.
        /// </summary>
        public List<PresentInfo> vecPresent = new List<PresentInfo>();
        public string passwd;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(targetUin);
            ba.write(type);
            uint num = (uint)vecPresent.Count;
            ba.write(num);
            foreach (PresentInfo presentInfo in vecPresent)
            {
                ba.write(presentInfo.id);
                ba.write(presentInfo.num);
            }
            // passwd comes after the list, so the reader finds it only after consuming exactly
            // count pairs; a wrong count shifts the password read.
            ba.write(passwd);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint num = 0u;
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref targetUin);
            ba.read(ref type);
            ba.read(ref num);
            for (uint i = 0u; i < num; i++)
            {
                PresentInfo presentInfo = new PresentInfo();
                ba.read(ref presentInfo.id);
                ba.read(ref presentInfo.num);
                vecPresent.Add(presentInfo);
            }
            ba.read(ref passwd);
        }
    }
    public class protoPresentResponse : MsgHead
    {
        /// <summary>
        /// The whole body is this single uint, read right after the header.
        /// </summary>
        public uint result;

        public protoPresentResponse()
        {
        }

        /// <summary>
        /// Decodes at construction, as the other response classes with a byte[] constructor do.
        /// </summary>
        public protoPresentResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
        }
    }
    public class protoQueryAcctInfoRequest : MsgHead
    {
        public protoQueryAcctInfoRequest()
        {
            // Tags each new query with the QUERY_ACCT_INFO_REQUEST type id.
            protocol_id = (uint)MsgType.QUERY_ACCT_INFO_REQUEST;
        }

        public uint uin;
        /// <summary>
        /// Sent after uin; the matching response echoes a type ahead of its data string.
        /// </summary>
        public uint type;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(type);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref type);
        }
    }
    public class protoQueryAcctInfoResponse : MsgHead
    {
        public uint type;
        /// <summary>
        /// The account info comes back as a single string and is read after type.
        /// </summary>
        public string data;

        public protoQueryAcctInfoResponse()
        {
        }

        public protoQueryAcctInfoResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(type);
            ba.write(data);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref type);
            ba.read(ref data);
        }
    }
    public class protoQueryDictGiveCoinRequest : MsgHead
    {
        /// <summary>
        /// The only body field; this request sets no protocol_id in a constructor of its own.
        /// </summary>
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
    public class protoQueryDictGiveCoinResponse : MsgHead
    {
        /// <summary>
        /// Each GiveCoinInfo is written and read as id, coin and tax, after a leading uint count.
        /// </summary>
        public List<GiveCoinInfo> vecDictGiveCoin = new List<GiveCoinInfo>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            uint num = (uint)vecDictGiveCoin.Count;
            ba.write(num);
            foreach (GiveCoinInfo giveCoinInfo in vecDictGiveCoin)
            {
                ba.write(giveCoinInfo.id);
                ba.write(giveCoinInfo.coin);
                ba.write(giveCoinInfo.tax);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint num = 0u;
            getHeader(ba);
            // Unlike the other list responses, this one has no type field, so the count follows
            // the header directly.
            ba.read(ref num);
            for (uint i = 0u; i < num; i++)
            {
                GiveCoinInfo giveCoinInfo = new GiveCoinInfo();
                ba.read(ref giveCoinInfo.id);
                ba.read(ref giveCoinInfo.coin);
                ba.read(ref giveCoinInfo.tax);
                vecDictGiveCoin.Add(giveCoinInfo);
            }
        }
    }
    public class protoQueryDictRewardRequest : MsgHead
    {
        public protoQueryDictRewardRequest()
        {
            // Tags each new query with the QUERY_REWARDINFO_REQUEST type id.
            protocol_id = (uint)MsgType.QUERY_REWARDINFO_REQUEST;
        }

        public uint uin;
        public uint queryType;
        /// <summary>
        /// The ids to query travel as one string field rather than a counted list.
        /// </summary>
        public string queryIdList;
        public uint reqId;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(queryType);
            ba.write(queryIdList);
            // reqId is written last, after the variable-length string, and getData reads it last
            // to match.
            ba.write(reqId);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref queryType);
            ba.read(ref queryIdList);
            ba.read(ref reqId);
        }
    }
}
