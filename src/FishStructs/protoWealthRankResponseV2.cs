/*
 * Carries a wealth ranking split into two lists. After the header and the int type, the stream
 * holds a count-prefixed block of normal entries and then a count-prefixed block of special
 * entries, each entry being six WealthRankInfo fields. packData writes this order and getData
 * reads it back into normalList and specialList. The byte[] constructor decodes a received buffer
 * at once, so callers get a filled object without calling getData.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoWealthRankResponseV2 : MsgHead
    {
        public int type;
        /// <summary>
        /// getData appends to them, so reused lists keep earlier entries.
        /// </summary>
        public List<WealthRankInfo> normalList = new List<WealthRankInfo>();
        public List<WealthRankInfo> specialList = new List<WealthRankInfo>();

        public protoWealthRankResponseV2()
        {
        }

        public protoWealthRankResponseV2(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            uint count;
        
            packHeader(ba);
            {
				ba.write(type);
                count = (uint)normalList.Count;
                ba.write(count);
                foreach (WealthRankInfo i in normalList)
                {
                    ba.write(i.uin);
                    ba.write(i.nick);
                    ba.write(i.pic);
                    ba.write(i.wealth);
                    ba.write(i.vip);
                    ba.write(i.signature);
                }
        
                // The special block is written only after the whole normal block and has its own
                // count. An empty specialList still writes a count of 0, so the reader finds the
                // value it expects.
                count = (uint)specialList.Count;
                ba.write(count);
                foreach (WealthRankInfo i in specialList)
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
            for (count = 0; count < length; ++count)
            {
                info = new WealthRankInfo();
                ba.read(out info.uin);
                ba.read(out info.nick);
                ba.read(out info.pic);
                ba.read(out info.wealth);
                ba.read(out info.vip);
                ba.read(out info.signature);
                normalList.Add(info);
            }
            // The same length variable is reused for the second count, which is read only after
            // every normal entry is consumed. For example, counts 2 and 1 give 12 normal fields,
            // then the special count, then 6 fields.
            ba.read(out length);
            for (count = 0; count < length; ++count)
            {
                info = new WealthRankInfo();
                ba.read(out info.uin);
                ba.read(out info.nick);
                ba.read(out info.pic);
                ba.read(out info.wealth);
                ba.read(out info.vip);
                ba.read(out info.signature);
                specialList.Add(info);
            }
        }
        

    }
}
