/*
 * Serializes a paged list of match results to and from a ByteArray, after the shared header
 * handled by the MsgHead base. packData writes uin, the two page fields and two totals, then a
 * uint entry count followed by six fields per FISH_MATCH, and finishes with packTail. getData
 * reads the same sequence back, so the two methods must keep an identical field order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 比赛战绩响应
    /// </summary>
    public class protoFishMatchResultResponse : MsgHead
    {
        //变量
        public uint uin;
        public uint nPage;
        public uint nTotalPage;
        public uint nTotalCost;
        public uint nTotalSocre;
        /// <summary>
        /// Starts empty, and getData appends decoded entries to it instead of replacing it, so
        /// decoding into an instance that already holds entries keeps them.
        /// </summary>
        public List<FISH_MATCH> vecMatchInfo = new List<FISH_MATCH>();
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
            // This count prefix tells getData how many six-field entries follow. With two matches,
            // the stream holds 2 and then twelve item fields.
            ba.write((uint)vecMatchInfo.Count);
            foreach (FISH_MATCH item in vecMatchInfo)
            {
                ba.write(item.MatchId);
                ba.write(item.nCost);
                ba.write(item.nSocre);
                ba.write(item.nGain);
                ba.write(item.nEnterRoom);
                ba.write(item.nOutRoom);
            }
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Holds the decoded entry count. Zero skips the loop and leaves the list unchanged.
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
                FISH_MATCH item = new FISH_MATCH();
                ba.read(ref item.MatchId);
                ba.read(ref item.nCost);
                ba.read(ref item.nSocre);
                ba.read(ref item.nGain);
                ba.read(ref item.nEnterRoom);
                ba.read(ref item.nOutRoom);
                vecMatchInfo.Add(item);
            }
        }
    }
}
