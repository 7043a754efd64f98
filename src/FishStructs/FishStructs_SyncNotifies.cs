/*
 * Defines message types that write themselves into a ByteArray and read themselves back from one,
 * each as a subclass of MsgHead. packData writes the header through packHeader, then each field in
 * a fixed order, then calls packTail. getData calls getHeader and reads the same fields in the
 * same order, so any change to one method must be mirrored in the other. Lists travel as a uint
 * element count followed by the elements, and getData appends decoded elements to the instance's
 * existing lists. Only protoSystemUnifyBroadcast can decode itself straight from a byte array,
 * through its second constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace FishStructs
{
    /// <summary>
    /// Carries a single uint count after the header.
    /// </summary>
    public class protoSynNewMsgNotify : MsgHead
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
            // Reading stops after count, with no step that matches packTail.
            ba.read(ref count);
        }}
    /// <summary>
    /// Holds three uints that both methods handle in the order animal, color, countDown; reordering
    /// them in one method only would shift values into the wrong fields on the other side.
    /// </summary>
    public class protoSynPartyResInfo : MsgHead
    {
        public uint animal;
        public uint color;
        public uint countDown;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(animal);
            ba.write(color);
            ba.write(countDown);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref animal);
            ba.read(ref color);
            ba.read(ref countDown);
        }
    }
    public class protoSynPartyStatusInfo : MsgHead
    {
        /// <summary>
        /// The status and color values lead the message, followed by three counted lists and then
        /// countdown.
        /// </summary>
        public uint status;
        public string color;
        /// <summary>
        /// The lists are created at declaration so getData can add to them at once, and packData
        /// writes a count of 0 when a list is left empty.
        /// </summary>
        public List<PartyOddsInfo> odds = new List<PartyOddsInfo>();
        public List<PartyBettingInfo> bettingInfo = new List<PartyBettingInfo>();
        public List<PartyLotteryResInfo> resInfo = new List<PartyLotteryResInfo>();
        public uint countdown;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(status);
            ba.write(color);
            // Each list is written as its element count followed by each element's fields inline,
            // with no per-element length. For example, two odds entries become the count 2
            // followed by animal, color, odds twice, six values in all.
            ba.write((uint)odds.Count);
            foreach (PartyOddsInfo item in odds)
            {
                ba.write(item.animal);
                ba.write(item.color);
                ba.write(item.odds);
            }
            // Each betting entry has five fields, and the reader must consume exactly these five
            // in this order, or every later value is read from the wrong offset.
            ba.write((uint)bettingInfo.Count);
            foreach (PartyBettingInfo item2 in bettingInfo)
            {
                ba.write(item2.animal);
                ba.write(item2.color);
                ba.write(item2.odds);
                ba.write(item2.userBetting);
                ba.write(item2.totalBetting);
            }
            ba.write((uint)resInfo.Count);
            foreach (PartyLotteryResInfo item3 in resInfo)
            {
                ba.write(item3.animal);
                ba.write(item3.color);
            }
            // countdown sits after all three lists, so where it falls in the buffer depends on the
            // list lengths.
            ba.write(countdown);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref status);
            ba.read(ref color);
            // The count read from the stream drives the loop. A count of 0 leaves the list
            // unchanged, and decoded entries are added after any entries already in the list.
            uint oddsCount = 0u;
            ba.read(ref oddsCount);
            for (uint i = 0u; i < oddsCount; i++)
            {
                // A new object for each entry keeps every list element distinct, because the reads
                // fill the object's fields in place.
                PartyOddsInfo partyOddsInfo = new PartyOddsInfo();
                ba.read(ref partyOddsInfo.animal);
                ba.read(ref partyOddsInfo.color);
                ba.read(ref partyOddsInfo.odds);
                odds.Add(partyOddsInfo);
            }
            uint bettingCount = 0u;
            ba.read(ref bettingCount);
            for (uint i = 0u; i < bettingCount; i++)
            {
                PartyBettingInfo partyBettingInfo = new PartyBettingInfo();
                ba.read(ref partyBettingInfo.animal);
                ba.read(ref partyBettingInfo.color);
                ba.read(ref partyBettingInfo.odds);
                ba.read(ref partyBettingInfo.userBetting);
                ba.read(ref partyBettingInfo.totalBetting);
                bettingInfo.Add(partyBettingInfo);
            }
            // The lottery result entries carry only animal and color, two values each.
            uint resCount = 0u;
            ba.read(ref resCount);
            for (uint i = 0u; i < resCount; i++)
            {
                PartyLotteryResInfo partyLotteryResInfo = new PartyLotteryResInfo();
                ba.read(ref partyLotteryResInfo.animal);
                ba.read(ref partyLotteryResInfo.color);
                resInfo.Add(partyLotteryResInfo);
            }
            // countdown is read last, after all three lists, mirroring its position in packData.
            ba.read(ref countdown);
        }
    }
    /// <summary>
    /// Carries one uin after the header.
    /// </summary>
    public class protoSynQuitBetFish : MsgHead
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
        }}
    public class protoSynRedPackageClickedNotify : MsgHead
    {
        public uint point;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(point);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref point);
        }}
    public class protoSynRedPackageFishNotify : MsgHead
    {
        /// <summary>
        /// fishiId is written first, before the counted points list.
        /// </summary>
        public uint fishiId;
        public List<uint> points = new List<uint>();
        public uint countDown;
        public uint gainCoin;
        public uint fishIndex;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(fishiId);
            // The count is fixed before the loop. For example, points [5, 9] are written as 2, 5,
            // 9, followed by countDown, gainCoin and fishIndex.
            uint num = (uint)points.Count;
            ba.write(num);
            foreach (uint point in points)
            {
                ba.write(point);
            }
            ba.write(countDown);
            ba.write(gainCoin);
            ba.write(fishIndex);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref fishiId);
            // The count read here decides how many uint points follow. countDown, gainCoin and
            // fishIndex are read only after the whole list.
            uint num = 0u;
            ba.read(ref num);
            for (uint i = 0u; i < num; i++)
            {
                uint point = 0u;
                ba.read(ref point);
                points.Add(point);
            }
            ba.read(ref countDown);
            ba.read(ref gainCoin);
            ba.read(ref fishIndex);
        }}
    /// <summary>
    /// Same one-uint layout as protoSynQuitBetFish: the header, then uin.
    /// </summary>
    public class protoSynUserQuitAuctionNotify : MsgHead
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
        }}
    /// <summary>
    /// Carries only a room value after the header.
    /// </summary>
    public class protoSynUserQuitForestPartyNotify : MsgHead
    {
        public uint room;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(room);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref room);
        }
    }
    /// <summary>
    /// Carries only a uin after the header.
    /// </summary>
    public class protoSynUserQuitMsgBoardNotify : MsgHead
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
    }
    /// <summary>
    /// Pairs a uin with a nick string. The string's wire format comes from ByteArray's string write
    /// and read.
    /// </summary>
    public class protoSyncCompetUserNick : MsgHead
    {
        public uint uin;
        public string nick;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(nick);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref nick);
        }
    }
    public class protoSystemUnifyBroadcast : MsgHead
    {
        public uint postion;
        public uint style;
        public uint func;
        public string content;
        public List<string> contentList = new List<string>();
        public protoSystemUnifyBroadcast()
        {
        }

        /// <summary>
        /// Decodes a whole message from a raw buffer. The contentList initializer has already run,
        /// so decoded strings go into an empty list.
        /// </summary>
        public protoSystemUnifyBroadcast(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The three uints precede content, and the counted contentList comes last.
            ba.write(postion);
            ba.write(style);
            ba.write(func);
            ba.write(content);
            // The list goes out as a uint count and then each string. An empty list writes just 0.
            uint num = (uint)contentList.Count;
            ba.write(num);
            foreach (string current in contentList)
            {
                ba.write(current);
            }
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref postion);
            ba.read(ref style);
            ba.read(ref func);
            ba.read(ref content);
            uint num = 0u;
            ba.read(ref num);
            for (uint i = 0u; i < num; i++)
            {
                // Each element is read into a fresh local that starts as an empty string, then
                // appended in wire order.
                string text = string.Empty;
                ba.read(ref text);
                contentList.Add(text);
            }
        }
    }
}
