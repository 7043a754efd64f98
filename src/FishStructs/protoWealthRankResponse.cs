/*
 * Carries one wealth ranking. packData writes the header, the int type, a uint entry count, each
 * entry's six fields and then the tail. getData reads the header, type and count, then builds one
 * WealthRankInfo per counted entry and appends it to infoList. Both methods must walk the fields
 * in the same order.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoWealthRankResponse : MsgHead
    {
        public int type;
        /// <summary>
        /// getData only appends, so a reused list accumulates entries.
        /// </summary>
        public List<WealthRankInfo> infoList = new List<WealthRankInfo>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            uint count;
        
            packHeader(ba);
            {
				// type comes before the count, so getData must read it first; otherwise every
				// later value would be read from the wrong position.
				ba.write(type);
                count = (uint)infoList.Count;
                ba.write(count);
                foreach (WealthRankInfo i in infoList)
                {
                    ba.write(i.uin);
                    ba.write(i.nick);
                    ba.write(i.pic);
                    ba.write(i.wealth);
                    ba.write(i.vip);
                    ba.write(i.signature);
                }
        }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            uint length, count;
            WealthRankInfo info;
        
            getHeader(ba);
			ba.read(out type);
            ba.read(out length);
            // For a count of 3 this runs with count 0, 1 and 2, reading 18 fields in all.
            for (count = 0; count < length; ++count)
            {
                info = new WealthRankInfo();
                ba.read(out info.uin);
                ba.read(out info.nick);
                ba.read(out info.pic);
                ba.read(out info.wealth);
                ba.read(out info.vip);
                ba.read(out info.signature);
                infoList.Add(info);
            }
        }
        

    }
}
