/*
 * Serializes one UInt32 result between the header and tail, and reads it back after the header in
 * the same position.
 */
using System;

namespace FishStructs
{
    public class protoRspClearBetting : MsgHead //主消息-赌场
    {
        // 成功标识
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

            ba.read(out result);
        }
    }
}
