/*
 * Carries the same match-result page as protoFishMatchResultResponse, but with ulong totals,
 * FISH_MATCH_V2 entries and an extra signed nTotalGain. The layout is the header, uin, the page
 * fields, the two totals, a uint entry count with six fields per entry, then nTotalGain, with the
 * tail added when packing. getData follows that order, so nTotalGain is only reached after every
 * list entry has been consumed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 比赛战绩响应
    /// </summary>
    public class protoFishMatchResultResponseV2 : MsgHead
    {
        //变量
        public uint uin;
        public uint nPage;
        public uint nTotalPage;
        /// <summary>
        /// Because this total and nTotalSocre are ulong here, the body cannot be read with
        /// protoFishMatchResultResponse's field layout.
        /// </summary>
        public ulong nTotalCost;
        public ulong nTotalSocre;
        public List<FISH_MATCH_V2> vecMatchInfo = new List<FISH_MATCH_V2>();
        /// <summary>
        /// Declared after the list and also serialized after it, as the last value in the body.
        /// </summary>
        public long nTotalGain;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(nPage);
            ba.write(nTotalPage);
            ba.write(nTotalCost);
            ba.write(nTotalSocre);
            ba.write((uint)vecMatchInfo.Count);
            foreach (FISH_MATCH_V2 item in vecMatchInfo)
            {
                ba.write(item.MatchId);
                ba.write(item.nCost);
                ba.write(item.nSocre);
                ba.write(item.nGain);
                ba.write(item.nEnterRoom);
                ba.write(item.nOutRoom);
            }
            // Written after the loop, so a reader must consume all Count entries before reaching
            // this value.
            ba.write(nTotalGain);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            uint ListCount = 0;
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref nPage);
            ba.read(ref nTotalPage);
            ba.read(ref nTotalCost);
            ba.read(ref nTotalSocre);
            ba.read(ref ListCount);
            for (uint ci = 0; ci < ListCount; ci++)
            {
                // A fresh entry is created for each iteration, filled field by field and then
                // appended to vecMatchInfo.
                FISH_MATCH_V2 item = new FISH_MATCH_V2();
                ba.read(ref item.MatchId);
                ba.read(ref item.nCost);
                ba.read(ref item.nSocre);
                ba.read(ref item.nGain);
                ba.read(ref item.nEnterRoom);
                ba.read(ref item.nOutRoom);
                vecMatchInfo.Add(item);
            }
            ba.read(ref nTotalGain);
        }
    }
}
