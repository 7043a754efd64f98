/*
 * A one-field reply: packData emits header, UInt32 result and tail, and getData reads header then
 * result in that order.
 */
using System;

namespace FishStructs
{
    public class protoRspSetDeliveryAddress : MsgHead
    {
        public UInt32 result;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {

            getHeader(ba);
            ba.read(ref result);
        }
    }
}
