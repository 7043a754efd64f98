/*
 * Serializes and deserializes a party table status message on top of MsgHead: the header, status
 * and color, two count-prefixed lists of betting and lottery-result entries, and finally the
 * countdown. packData and getData walk the fields in exactly the same order, so that order is the
 * wire layout and both methods must change together.
 */
using System.Collections.Generic;
using System;

namespace FishStructs
{

    public class protoRspPartyStatusInfo : MsgHead
    {
        //牌桌状态
        //0.空闲 1.押注
        public UInt32 status;
        //开奖动物颜色
        public string color;
        //牌桌信息
        public List<PartyBettingInfo> bettingInfo = new List<PartyBettingInfo>();
        //开奖信息
        public List<PartyLotteryResInfo> resInfo = new List<PartyLotteryResInfo>();
        //倒计时
        public UInt32 countdown;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(status);
            ba.write(color);

            // Each list is preceded by its element count as UInt32 so the reader knows how many
            // entries follow; an empty list writes 0 and no entries.
            ba.write((UInt32)bettingInfo.Count);
            foreach (PartyBettingInfo item in bettingInfo)
            {
                ba.write(item.animal);
                ba.write(item.color);
                ba.write(item.odds);
                ba.write(item.userBetting);
                ba.write(item.totalBetting);
            }

            ba.write((UInt32)resInfo.Count);
            foreach (PartyLotteryResInfo item in resInfo)
            {
                ba.write(item.animal);
                ba.write(item.color);
            }
            ba.write(countdown);

            packTail(ba);
        }

        /// <summary>
        /// getData appends to bettingInfo and resInfo without clearing them, so reading into an
        /// instance that already holds entries keeps the old ones too.
        /// </summary>
        public override void getData(ByteArray ba)
        {

            getHeader(ba);
            ba.read(ref status);
            ba.read(ref color);

            UInt32 bettingCount = 0;
            ba.read(ref bettingCount);
            for (UInt32 i = 0; i < bettingCount; i++)
            {
                PartyBettingInfo item = new PartyBettingInfo();
                ba.read(ref item.animal);
                ba.read(ref item.color);
                ba.read(ref item.odds);
                ba.read(ref item.userBetting);
                ba.read(ref item.totalBetting);
                bettingInfo.Add(item);
            }

            UInt32 resCount = 0;
            ba.read(ref resCount);
            for (UInt32 i = 0; i < resCount; i++)
            {
                PartyLotteryResInfo item = new PartyLotteryResInfo();
                ba.read(ref item.animal);
                ba.read(ref item.color);
                resInfo.Add(item);
            }
            // countdown comes after both lists, so it is read only once both loops have consumed
            // their entries.
            ba.read(ref countdown);
        }
    }
}
