/*
 * Packs a broadcast request as uin followed by the msg string between header and tail; getData
 * reads them back in the same order.
 */
using System;

namespace FishStructs
{
    public class protoSendBroadcastRequest : MsgHead
    {
        public UInt32 uin;
        public string msg;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);
            ba.write(msg);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {

            getHeader(ba);

            ba.read(ref uin);
            ba.read(ref msg);
        }
    }
}
