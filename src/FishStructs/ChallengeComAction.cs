/*
 * Defines the challenge-room messages (room list, ranking, sign-up, status notice) and three
 * client messages, all derived from MsgHead. Every class overrides packData to call packHeader,
 * write its fields in a fixed order, then call packTail, and overrides getData to call getHeader
 * and read the same fields by ref in the same order. Nothing tags the fields, so the layout is
 * purely positional: the write sequence in packData, the read sequence in getData and the peer's
 * layout must all agree. List fields go on the wire as a uint element count followed by each
 * element's fields in turn.
 */
namespace FishStructs
{
    /// <summary>
    /// Carries roomFlag and then the rooms, each room flattened into thirteen consecutive values
    /// rather than written as one object.
    /// </summary>
    public class protoChallengeListResponse : MsgHead
    {
        public uint roomFlag;
        public System.Collections.Generic.List<ChallengeRoomData> roomList = new System.Collections.Generic.List<ChallengeRoomData>();

        /// <summary>
        /// The attribute only keeps the runtime from inlining this method and has no effect on the
        /// bytes produced.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.roomFlag);
            // The count goes out before the rooms so the reader knows how many thirteen-value
            // groups follow. For example, two rooms produce roomFlag, 2, roomId through roomName
            // for the first room, the same thirteen for the second, then the tail.
            uint count = (uint) this.roomList.Count;
            ba.write(count);
            foreach (ChallengeRoomData room in this.roomList)
            {
                // This order must match the reads in getData exactly. Swapping two lines, such as
                // cost and costType, shifts every later value for the reader without any error.
                ba.write(room.roomId);
                ba.write(room.scheduleId);
                ba.write(room.status);
                ba.write(room.cost);
                ba.write(room.costType);
                ba.write(room.beginTime);
                ba.write(room.duration);
                ba.write(room.number);
                ba.write(room.roomType);
                ba.write(room.minNumber);
                ba.write(room.maxNumber);
                ba.write(room.icon);
                ba.write(room.roomName);
            }
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.roomFlag);
            uint count = 0;
            // The count read here drives the loop below; a count of zero skips it and leaves
            // roomList as it was.
            ba.read(ref count);
            // Entries are appended, so reading into a list that already holds rooms keeps the old
            // ones as well.
            for (uint index = 0; index < count; index++)
            {
                // Each iteration creates a new instance, fills it field by field through ref
                // reads, and only then adds it, so a room read part way is never in the list.
                ChallengeRoomData room = new ChallengeRoomData();
                ba.read(ref room.roomId);
                ba.read(ref room.scheduleId);
                ba.read(ref room.status);
                ba.read(ref room.cost);
                ba.read(ref room.costType);
                ba.read(ref room.beginTime);
                ba.read(ref room.duration);
                ba.read(ref room.number);
                ba.read(ref room.roomType);
                ba.read(ref room.minNumber);
                ba.read(ref room.maxNumber);
                ba.read(ref room.icon);
                ba.read(ref room.roomName);
                this.roomList.Add(room);
            }
        }
    }

    /// <summary>
    /// Uses the same three-uint layout (uin, roomId, scheduleId) as protoChallengeSignUpRequest, so
    /// the bytes alone do not tell the two apart.
    /// </summary>
    public class protoChallengeRankRequest : MsgHead
    {
        public uint uin;
        public uint roomId;
        public uint scheduleId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.roomId);
            ba.write(this.scheduleId);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.roomId);
            ba.read(ref this.scheduleId);
        }
    }

    public class protoChallengeRankResponse : MsgHead
    {
        /// <summary>
        /// The ranked entries are written before the scalar fields below, following the order in
        /// which the fields are declared.
        /// </summary>
        public System.Collections.Generic.List<NewRankInfoVip> vecRank = new System.Collections.Generic.List<NewRankInfoVip>();
        public uint rank;
        public uint roomId;
        public uint scheduleId;
        public uint score;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // Because the entries come first, a reader must consume all of them before it reaches
            // rank. For example, a count of 3 puts fifteen entry values (uin, nick, score, rank,
            // vip for each entry) ahead of this message's own rank.
            uint count = (uint) this.vecRank.Count;
            ba.write(count);
            foreach (NewRankInfoVip entry in this.vecRank)
            {
                ba.write(entry.uin);
                ba.write(entry.nick);
                ba.write(entry.score);
                ba.write(entry.rank);
                ba.write(entry.vip);
            }
            // These four values come after the list and are read back in the same order after the
            // loop in getData.
            ba.write(this.rank);
            ba.write(this.roomId);
            ba.write(this.scheduleId);
            ba.write(this.score);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint count = 0;
            ba.read(ref count);
            // As in the room list, entries are appended, so earlier contents of vecRank remain in
            // front of the new ones.
            for (uint index = 0; index < count; index++)
            {
                NewRankInfoVip entry = new NewRankInfoVip();
                ba.read(ref entry.uin);
                ba.read(ref entry.nick);
                ba.read(ref entry.score);
                ba.read(ref entry.rank);
                ba.read(ref entry.vip);
                this.vecRank.Add(entry);
            }
            // These reads only line up if the loop consumed exactly count five-value entries, as
            // packData wrote them.
            ba.read(ref this.rank);
            ba.read(ref this.roomId);
            ba.read(ref this.scheduleId);
            ba.read(ref this.score);
        }
    }

    public class protoChallengeSignUpRequest : MsgHead
    {
        public uint uin;
        public uint roomId;
        public uint scheduleId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.roomId);
            ba.write(this.scheduleId);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.roomId);
            ba.read(ref this.scheduleId);
        }
    }

    public class protoChallengeSignUpResponse : MsgHead
    {
        /// <summary>
        /// result is an int while the other fields are uint. Overload resolution uses the declared
        /// type, so changing it can select a different write and read overload and change the
        /// layout on both ends.
        /// </summary>
        public int result;
        public uint roomId;
        public uint scheduleId;
        public uint cost;
        public uint costType;
        public uint number;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // result is written first, ahead of the room identifiers, and getData reads it first
            // as well.
            ba.write(this.result);
            ba.write(this.roomId);
            ba.write(this.scheduleId);
            ba.write(this.cost);
            ba.write(this.costType);
            ba.write(this.number);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.roomId);
            ba.read(ref this.scheduleId);
            ba.read(ref this.cost);
            ba.read(ref this.costType);
            ba.read(ref this.number);
        }
    }

    public class protoChallengeStatusNotify : MsgHead
    {
        public uint roomId;
        public uint scheduleId;
        /// <summary>
        /// Here status is an int and beginTime is a string, so they go through the int and string
        /// overloads of write and read.
        /// </summary>
        public int status;
        public string beginTime;
        public uint duration;
        public uint number;
        public uint roomType;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.roomId);
            ba.write(this.scheduleId);
            ba.write(this.status);
            // beginTime goes between status and duration as a string. A reader must use the string
            // overload at this exact position for the fields after it to line up.
            ba.write(this.beginTime);
            ba.write(this.duration);
            ba.write(this.number);
            ba.write(this.roomType);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.roomId);
            ba.read(ref this.scheduleId);
            ba.read(ref this.status);
            ba.read(ref this.beginTime);
            ba.read(ref this.duration);
            ba.read(ref this.number);
            ba.read(ref this.roomType);
        }
    }

    /// <summary>
    /// Carries uin followed by two strings, szRawData and then szSign. Their order on the wire is
    /// the only thing that separates them.
    /// </summary>
    public class protoClientAliAuthReq : MsgHead
    {
        public uint uin;
        public string szRawData;
        public string szSign;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            // szRawData is written before szSign, and getData reads them back in the same order,
            // so swapping these lines would swap the two values at the receiver.
            ba.write(this.szRawData);
            ba.write(this.szSign);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.szRawData);
            ba.read(ref this.szSign);
        }
    }

    /// <summary>
    /// Carries uin and then an int result, written in that order.
    /// </summary>
    public class protoClientAliAuthResp : MsgHead
    {
        public uint uin;
        public int result;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.result);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.result);
        }
    }

    /// <summary>
    /// Carries uin, a uint times and the string reverse1, which is written and read like any other
    /// field, so it occupies a position in the layout.
    /// </summary>
    public class protoClientCheckFailureNotify : MsgHead
    {
        public uint uin;
        public uint times;
        public string reverse1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.times);
            // reverse1 is the last field before the tail, and getData reads it last.
            ba.write(this.reverse1);
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.times);
            ba.read(ref this.reverse1);
        }
    }
}
