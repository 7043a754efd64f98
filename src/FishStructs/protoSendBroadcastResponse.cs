/*
 * Encodes a broadcast reply of a signed int result and a UInt32 cd, written and read in that order
 * around the MsgHead header.
 */
using System;

namespace FishStructs
{

    public class protoSendBroadcastResponse : MsgHead
    {
        public int result;
        public UInt32 cd;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);
            ba.write(cd);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {

            getHeader(ba);

            ba.read(ref result);
            ba.read(ref cd);
        }
    }
}
