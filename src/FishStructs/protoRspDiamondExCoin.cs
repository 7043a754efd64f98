/*
 * Writes result and then coin after the header, and reads them back in that same order.
 */
using System;

namespace FishStructs
{
    public class protoRspDiamondExCoin : MsgHead //主消息-赌场
    {
        // 返回结果
        public UInt32 result;
        // 兑换后的账户积分
        public UInt32 coin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);
            ba.write(coin);

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            // Both fields are UInt32, so swapping these two reads in just one method would swap
            // the two values on the receiving side.
            ba.read(out result);
            ba.read(out coin);
        }
    }
}
