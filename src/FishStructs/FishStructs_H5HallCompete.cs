/*
 * These message classes turn each request or response into a ByteArray and back. packData writes
 * the header, then the fields in a fixed order, then the tail. getData reads the header and then
 * the same fields in the same order. A list is sent as a uint count followed by that many entries.
 * The two methods of a class must keep one field order, and the other end must use it too, or
 * every later field is read wrongly.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    /// <summary>
    /// Red point status reply: a count-prefixed list of RedPointInfo records, five fields per
    /// record.
    /// </summary>
    public class protoGetRedPointStatusResponse : MsgHead
    {
        /// <summary>
        /// Starts empty, and getData only appends to it, so decoding again into the same instance
        /// keeps the earlier entries.
        /// </summary>
        public List<RedPointInfo> redPointStatus = new List<RedPointInfo>();

        public protoGetRedPointStatusResponse()
        {
        }

        /// <summary>
        /// this() runs first, so the list exists before getData appends to it.
        /// </summary>
        public protoGetRedPointStatusResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The count goes before the entries so the reader knows how many records follow: two
            // items give the count 2 and then ten field writes.
            ba.write((uint)redPointStatus.Count);
            // The five fields of a record must be written in the order getData reads them.
            foreach (RedPointInfo item in redPointStatus)
            {
                ba.write(item.redPointType);
                ba.write(item.redPointId);
                ba.write(item.status);
                ba.write(item.clearFlag);
                ba.write(item.reserve);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // The count is read before any record; a count of 0 skips the loop and leaves the list
            // empty.
            uint c = 0; ba.read(ref c);
            uint x = 0;
            while (true)
            {
                // The loop stops when x reaches the count, so a count of 3 reads exactly three
                // records.
                if (x >= c) break;
                // Each record gets a new instance, so no two list entries share fields.
                RedPointInfo item = new RedPointInfo();
                ba.read(ref item.redPointType);
                ba.read(ref item.redPointId);
                ba.read(ref item.status);
                ba.read(ref item.clearFlag);
                ba.read(ref item.reserve);
                redPointStatus.Add(item);
                x++;
            }
        }
    }
    /// <summary>
    /// Request whose body is only the uin.
    /// </summary>
    public class protoH5AddDesktopRequest : MsgHead
    {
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
    /// <summary>
    /// Response whose body is one signed result.
    /// </summary>
    public class protoH5AddDesktopResponse : MsgHead
    {
        public int result;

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
    /// <summary>
    /// Body is uin, then giftId; getData reads them in that same order.
    /// </summary>
    public class protoH5LoginGiftRequest : MsgHead
    {
        public uint uin;

        public uint giftId;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(giftId);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref giftId);
        }
    }
    /// <summary>
    /// Body is the signed result, then the giftId it refers to.
    /// </summary>
    public class protoH5LoginGiftResponse : MsgHead
    {
        public int result;

        public uint giftId;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(giftId);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref giftId);
        }
    }
    /// <summary>
    /// Request whose body is only the uin.
    /// </summary>
    public class protoH5ShareRequest : MsgHead
    {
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
    /// <summary>
    /// Response whose body is one signed result.
    /// </summary>
    public class protoH5ShareResponse : MsgHead
    {
        public int result;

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
    /// <summary>
    /// Request whose body is only the uin.
    /// </summary>
    public class protoHallCompeteInfoRequest : MsgHead
    {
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
    /// <summary>
    /// Body: four uints, a count-prefixed room list, curRewardRoomId, then a second count-prefixed
    /// list.
    /// </summary>
    public class protoHallCompeteInfoResponse : MsgHead
    {
        public uint uin;

        public uint beginTime;

        public uint svrTime;

        public uint roomId;

        public List<uint> enterRoomIds = new List<uint>();

        public uint curRewardRoomId;

        public List<uint> rewardRoomIds = new List<uint>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(beginTime);
            ba.write(svrTime);
            ba.write(roomId);
            // Example: enterRoomIds {5,7}, curRewardRoomId 9 and an empty rewardRoomIds give the
            // values 2,5,7,9,0 after roomId.
            ba.write((uint)enterRoomIds.Count);
            foreach (uint item in enterRoomIds)
            {
                ba.write(item);
            }
            ba.write(curRewardRoomId);
            ba.write((uint)rewardRoomIds.Count);
            foreach (uint item2 in rewardRoomIds)
            {
                ba.write(item2);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref beginTime);
            ba.read(ref svrTime);
            ba.read(ref roomId);
            // This count covers only enterRoomIds. curRewardRoomId is read right after the list,
            // so a wrong count shifts it and every later field.
            uint c1 = 0; ba.read(ref c1);
            uint i1 = 0;
            while (true)
            {
                if (i1 >= c1) break;
                uint item1 = 0;
                ba.read(ref item1);
                enterRoomIds.Add(item1);
                i1++;
            }
            ba.read(ref curRewardRoomId);
            // Second count, for rewardRoomIds; 0 leaves that list empty.
            uint c2 = 0; ba.read(ref c2);
            uint i2 = 0;
            while (true)
            {
                if (i2 >= c2) break;
                uint item2 = 0;
                ba.read(ref item2);
                rewardRoomIds.Add(item2);
                i2++;
            }
        }
    }
    /// <summary>
    /// Body: uin, roomId, scheduleId and type, in that order on both sides.
    /// </summary>
    public class protoHallCompeteRankRequest : MsgHead
    {
        public uint uin;

        public uint roomId;

        public uint scheduleId;

        public uint type;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(scheduleId);
            ba.write(type);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref scheduleId);
            ba.read(ref type);
        }
    }
    /// <summary>
    /// Rank reply: a count-prefixed list of ranking entries, then the scalar fields for the
    /// requester.
    /// </summary>
    public class protoHallCompeteRankResponse : MsgHead
    {
        public uint uin;

        public List<NewRankInfoVip> vecRank = new List<NewRankInfoVip>();

        public uint rank;

        public uint roomId;

        public uint scheduleId;

        /// <summary>
        /// Unlike the uint fields around it, score is a ulong, so the ulong overloads of write and
        /// read handle it; the other end must use the same type.
        /// </summary>
        public ulong score;

        public uint beginTime;

        public uint endTime;

        public uint type;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            // Each entry then writes uin, nick, score, rank and vip, in the order getData reads
            // them.
            ba.write((uint)vecRank.Count);
            foreach (NewRankInfoVip item in vecRank)
            {
                ba.write(item.uin);
                ba.write(item.nick);
                ba.write(item.score);
                ba.write(item.rank);
                ba.write(item.vip);
            }
            ba.write(rank);
            ba.write(roomId);
            ba.write(scheduleId);
            ba.write(score);
            ba.write(beginTime);
            ba.write(endTime);
            ba.write(type);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            // Entry count; the scalar fields come only after every entry has been read.
            uint c = 0; ba.read(ref c);
            uint i = 0;
            while (true)
            {
                if (i >= c) break;
                NewRankInfoVip item = new NewRankInfoVip();
                ba.read(ref item.uin);
                ba.read(ref item.nick);
                ba.read(ref item.score);
                ba.read(ref item.rank);
                ba.read(ref item.vip);
                vecRank.Add(item);
                i++;
            }
            // After the list, the scalar fields are read in the order packData writes them.
            ba.read(ref rank);
            ba.read(ref roomId);
            ba.read(ref scheduleId);
            ba.read(ref score);
            ba.read(ref beginTime);
            ba.read(ref endTime);
            ba.read(ref type);
        }
    }
}
