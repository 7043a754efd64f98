/*
 * Encodes the seven days recharge info reply: a url, leftTime, then a count-prefixed list of daily
 * entries, each written as day, status, costType, cost, url and rechargeId. getData mirrors
 * packData field by field, so the per-entry order must stay identical on both sides.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoSevenDaysRechargeInfoResponse : MsgHead
    {
        public string url;
        public UInt32 leftTime;
        public List<SevenDaysRechargeInfo> vecDailyInfo = new List<SevenDaysRechargeInfo>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(url);
            ba.write(leftTime);
            // The count is written as UInt32 before the entries so the reader can loop exactly
            // that many times.
            ba.write((UInt32)vecDailyInfo.Count);

            foreach (SevenDaysRechargeInfo items in vecDailyInfo)
            {
                ba.write(items.day);
                ba.write(items.status);
                ba.write(items.costType);
                ba.write(items.cost);
                ba.write(items.url);
                ba.write(items.rechargeId);
            }

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            UInt32 count = 0, i = 0;

            getHeader(ba);

            ba.read(ref url);
            ba.read(ref leftTime);
            ba.read(ref count);

            // Entries are appended to vecDailyInfo without clearing it first.
            for (i = 0; i < count; i++)
            {
                SevenDaysRechargeInfo item = new SevenDaysRechargeInfo();
                ba.read(ref item.day);
                ba.read(ref item.status);
                ba.read(ref item.costType);
                ba.read(ref item.cost);
                ba.read(ref item.url);
                ba.read(ref item.rechargeId);

                vecDailyInfo.Add(item);
            }
        }
    }
}
