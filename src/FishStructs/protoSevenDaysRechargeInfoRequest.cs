/*
 * Request carrying only uin: packData writes header, uin and tail, and getData reads header then
 * uin in that order.
 */
using System;

namespace FishStructs
{
    public class protoSevenDaysRechargeInfoRequest : MsgHead
    {
        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref uin);
        }
    }
}
