/*
 * Defines the fishing-room messages (entering and leaving a room, player count, rod lists and the
 * room list) as MsgHead subclasses that convert their public fields to and from a ByteArray. In
 * each class, packData writes packHeader, then the fields, then packTail, and getData calls
 * getHeader and reads the same fields back. Reads are positional, so both methods must keep the
 * same field order. List fields go on the wire as a uint count followed by each element's fields.
 * getData appends to list fields with Add, so reading into an already filled instance adds to what
 * is there.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FishStructs
{
    /// <summary>
    /// Announces one player in a room; its four fields use the same order as each FisherData entry
    /// in protoFishingEnterRoomResponse.
    /// </summary>
    public class protoFishingEnterRoomNotify : MsgHead
    {
        public uint uin;
        public string name;
        public uint seatid;

        public uint fishingRod;

        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(name);
            ba.write(seatid);

            // fishingRod is written last, after seatid, and getData reads it in that same last
            // position.
            ba.write(fishingRod);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref name);
            ba.read(ref seatid);

            ba.read(ref fishingRod);
        }
    };

    /// <summary>
    /// Carries the player's uin and the roomId to enter, written in that order.
    /// </summary>
    public class protoFishingEnterRoomRequest : MsgHead
    {
        public uint uin;
        public uint roomId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
        }
    };


    public class protoFishingEnterRoomResponse : MsgHead
    {
        public uint result;
        public uint roomId;
        /// <summary>
        /// Filled by getData through Add, so a fresh instance starts empty and holds exactly the
        /// decoded entries.
        /// </summary>
        public List<uint> fishingBait = new List<uint>();
        public uint fishingTime;
        public uint durability;
        public List<FisherData> userData = new List<FisherData>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(roomId);
            // The wire order differs from the declaration order: fishingTime and durability come
            // before the fishingBait list, and getData follows the wire order.
            ba.write(fishingTime);
            ba.write(durability);
            // The count goes first so the reader knows how many values follow; for example, bait
            // [3, 7] is written as 2, 3, 7.
            ba.write((uint)fishingBait.Count);
            foreach (uint i in fishingBait)
            {
                ba.write(i);
            }
            // Each FisherData is written inline as uin, name, seatid, fishingRod, and the read
            // loop below must take them in that order.
            ba.write((uint)userData.Count);
            foreach (FisherData i in userData)
            {
                ba.write(i.uin);
                ba.write(i.name);
                ba.write(i.seatid);
                ba.write(i.fishingRod);
            }
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // A single counter i serves both loops and is reset to 0 before each one.
            uint fishingBaitCount = 0, i, userDataCount = 0;

            getHeader(ba);
            ba.read(ref result);
            ba.read(ref roomId);
            ba.read(ref fishingTime);
            ba.read(ref durability);
            ba.read(ref fishingBaitCount);
            i = 0;
            for (; i < fishingBaitCount; i++)
            {
                // temp starts at 0 and is filled by read before it is added to the list.
                uint temp = 0;
                ba.read(ref temp);
                fishingBait.Add(temp);
            }
            ba.read(ref userDataCount);
            i = 0;
            for (; i < userDataCount; i++)
            {
                // A new FisherData is created for each entry before its four fields are read into
                // it.
                FisherData temp = new FisherData();
                ba.read(ref temp.uin);
                ba.read(ref temp.name);
                ba.read(ref temp.seatid);
                ba.read(ref temp.fishingRod);
                userData.Add(temp);
            }
        }
    };

    /// <summary>
    /// Holds only the uin of the player who left.
    /// </summary>
    public class protoFishingLeaveRoomNotify : MsgHead
    {
        public uint uin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    };

    /// <summary>
    /// Mirrors the enter request layout: uin, then roomId.
    /// </summary>
    public class protoFishingLeaveRoomRequest : MsgHead
    {
        public uint uin;
        public uint roomId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
        }
    };


    /// <summary>
    /// The only payload is result; its values are not interpreted here.
    /// </summary>
    public class protoFishingLeaveRoomResponse : MsgHead
    {
        public uint result;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
        }
    };

    /// <summary>
    /// Carries a single count field, written between the header and the tail.
    /// </summary>
    public class protoFishingPlayerCountNotify : MsgHead
    {
        public uint count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(count);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref count);
        }
    };

    /// <summary>
    /// Asks for the rod lists with only the requester's uin.
    /// </summary>
    public class protoFishingRodListRequest : MsgHead
    {
        public uint uin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    };


    public class protoFishingRodListResponse : MsgHead
    {
        /// <summary>
        /// ownList and sellList share one per-rod layout of fishingRodId, durability, price.
        /// </summary>
        public List<FishingRodData> ownList = new List<FishingRodData>();
        public List<FishingRodData> sellList = new List<FishingRodData>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // For example, one owned rod and none for sale gives 1, id, durability, price, and
            // then 0 for the empty sell list.
            ba.write((uint)ownList.Count);
            foreach (FishingRodData i in ownList)
            {
                ba.write(i.fishingRodId);
                ba.write(i.durability);
                ba.write(i.price);
            }
            ba.write((uint)sellList.Count);
            foreach (FishingRodData i in sellList)
            {
                ba.write(i.fishingRodId);
                ba.write(i.durability);
                ba.write(i.price);
            }
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            uint ownCount = 0, i, sellCount = 0;
            // temp is declared once but gets a new FishingRodData in every iteration of both
            // loops.
            FishingRodData temp;
            getHeader(ba);
            ba.read(ref ownCount);
            for (i = 0; i < ownCount; i++)
            {
                temp = new FishingRodData();
                ba.read(ref temp.fishingRodId);
                ba.read(ref temp.durability);
                ba.read(ref temp.price);
                ownList.Add(temp);
            }
            // The sell count is read only after every owned entry has been read, because its
            // position follows them.
            ba.read(ref sellCount);
            for (i = 0; i < sellCount; i++)
            {
                temp = new FishingRodData();
                ba.read(ref temp.fishingRodId);
                ba.read(ref temp.durability);
                ba.read(ref temp.price);
                sellList.Add(temp);
            }
        }
    };

    /// <summary>
    /// Like the rod list request, it carries only the uin between the header and the tail.
    /// </summary>
    public class protoFishingRoomlistRequest : MsgHead
    {
        public uint uin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    };
}
