/*
 * Writes the single rule string after the header and reads it back directly after the header;
 * ByteArray decides how the string is encoded.
 */
using System;

namespace FishStructs
{
    public class protoRspGetAuctionRule : MsgHead //主消息-赌场
    {
        // 拍卖规则
        public String rule;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(rule);

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            ba.read(out rule);
        }
    }
}
