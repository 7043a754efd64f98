/*
 * Carries a single UInt32 result; packData writes it between the header and tail, and getData
 * reads it straight after the header.
 */
using System;

namespace FishStructs
{
    public class protoRspBetting : MsgHead //主消息-赌场
    {
        // 成功标识
        public UInt32 result;

        /// <summary>
        /// Header, field and tail are written in this order, and getData depends on the field
        /// coming right after the header.
        /// </summary>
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
