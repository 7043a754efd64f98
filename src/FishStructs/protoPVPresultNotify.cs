/*
 * Encodes a result message: three uints (roomId, result, isGiveUp) followed by a count-prefixed
 * list of PVPresultInfo entries, with twelve fields per entry. packData writes the count and then
 * each entry's fields in a fixed order. getData reads the count and builds that many new entries,
 * reading the same twelve fields in the same order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPresultNotify : MsgHead
    {
        public uint roomId;

        public uint result;

        public uint isGiveUp;

        /// <summary>
        /// The list is created up front, so packData can take its Count and getData can Add without
        /// a null check. getData appends to any entries already present rather than replacing them.
        /// </summary>
        public List<PVPresultInfo> resultInfo = new List<PVPresultInfo>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(roomId);
            ba.write(result);
            ba.write(isGiveUp);
            // The count goes before the entries so the reader knows how many to parse. For two
            // entries, 2 is written, followed by 24 field writes.
            uint count = (uint)resultInfo.Count;
            ba.write(count);
            // An explicit enumerator with Dispose in finally behaves as a foreach over resultInfo.
            List<PVPresultInfo>.Enumerator enumerator = resultInfo.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    PVPresultInfo current = enumerator.Current;
                    // These twelve writes must stay in the same order as the twelve reads in
                    // getData.
                    ba.write(current.uin);
                    ba.write(current.vip);
                    ba.write(current.fees);
                    ba.write(current.role);
                    ba.write(current.moraWhat);
                    ba.write(current.betting);
                    ba.write(current.isWinner);
                    ba.write(current.gainCoin);
                    ba.write(current.loseCoin);
                    ba.write(current.losePoint);
                    ba.write(current.nickname);
                    ba.write(current.headPortrait);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref roomId);
            ba.read(ref result);
            ba.read(ref isGiveUp);
            // The count is overwritten by the read. A count of 0 skips the loop and leaves
            // resultInfo unchanged.
            uint count = 0u;
            ba.read(ref count);
            for (uint index = 0u; index < count; index++)
            {
                // A fresh PVPresultInfo per iteration keeps each list item a distinct object.
                PVPresultInfo item = new PVPresultInfo();
                ba.read(ref item.uin);
                ba.read(ref item.vip);
                ba.read(ref item.fees);
                ba.read(ref item.role);
                ba.read(ref item.moraWhat);
                ba.read(ref item.betting);
                ba.read(ref item.isWinner);
                ba.read(ref item.gainCoin);
                ba.read(ref item.loseCoin);
                ba.read(ref item.losePoint);
                ba.read(ref item.nickname);
                ba.read(ref item.headPortrait);
                resultInfo.Add(item);
            }
        }
    }
}
