/*
 * Turns a list of discount gift records into bytes and back. packData writes the header, a uint
 * record count, six fields per record and a tail. getData reads the header and the count, then
 * reads the same six fields in the same order for each record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FishStructs
{
    public class QueryDiscountGiftRespone : MsgHead
    {
        public List<DiscountGift> gift_list = new List<DiscountGift>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The count goes first so the reader knows how many six-field groups follow; an empty
            // list writes 0 and no records.
            ba.write((uint)gift_list.Count);
            foreach (var v in gift_list)
            {
                ba.write(v.recharge_id);
                ba.write(v.price);
                ba.write(v.num);
                ba.write(v.reward);
                ba.write(v.addreward);
                ba.write(v.pos);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            uint len, index;
            getHeader(ba);
            len = 0;
            ba.read(ref len);
            for (index = 0; index < len; index++)
            {
                DiscountGift v = new DiscountGift();
                ba.read(ref v.recharge_id);
                ba.read(ref v.price);
                ba.read(ref v.num);
                ba.read(ref v.reward);
                ba.read(ref v.addreward);
                ba.read(ref v.pos);
                // Read records are appended to what is already there.
                gift_list.Add(v);
            }
        }
    }
}
