/*
 * Packs a shake money tree request of uin and times between the MsgHead header and tail; getData
 * reads both back in the same order after the header.
 */
using System;

namespace FishStructs
{
    public class protoShakeMoneyTreeRequest : MsgHead
    {
        public UInt32 uin;
        public UInt32 times;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);
            ba.write(times);
            

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {

            getHeader(ba);

            ba.read(ref uin);
            ba.read(ref times);
        }
    }
}
