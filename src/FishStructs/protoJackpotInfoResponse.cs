/*
 * Jackpot state for a room: four time strings, three daily uint totals and a count-prefixed list
 * of per-fish jackpot entries. packData writes the header, the strings, the totals, the list
 * count, then fishId, num and coin for each entry, then the tail. getData reads the same sequence,
 * so any change to one must be mirrored in the other.
 */
namespace FishStructs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class protoJackpotInfoResponse : MsgHead
    {
        public string beginTime;
        public string endTime;
        public string openTime;
        public string closeTime;
        public uint todayGain;
        public uint todayReceived;
        public uint todayUnReceived;
        public List<FishJackpotInfo> vecFishJackpotInfo = new List<FishJackpotInfo>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.beginTime);
            ba.write(this.endTime);
            ba.write(this.openTime);
            ba.write(this.closeTime);
            ba.write(this.todayGain);
            ba.write(this.todayReceived);
            ba.write(this.todayUnReceived);
            // The uint count tells getData how many three-field entries to read; with an empty
            // list only 0 is written.
            ba.write((uint) this.vecFishJackpotInfo.Count);
            foreach (FishJackpotInfo info in this.vecFishJackpotInfo)
            {
                ba.write(info.fishId);
                ba.write(info.num);
                ba.write(info.coin);
            }
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.beginTime);
            ba.read(ref this.endTime);
            ba.read(ref this.openTime);
            ba.read(ref this.closeTime);
            ba.read(ref this.todayGain);
            ba.read(ref this.todayReceived);
            ba.read(ref this.todayUnReceived);
            uint num = 0;
            ba.read(ref num);
            for (uint num2 = 0; num2 < num; num2++)
            {
                FishJackpotInfo info = new FishJackpotInfo();
                ba.read(ref info.fishId);
                ba.read(ref info.num);
                ba.read(ref info.coin);
                // Entries are appended to the list created at field initialization, so decoding
                // twice into one instance accumulates entries.
                this.vecFishJackpotInfo.Add(info);
            }
        }
    }
}
