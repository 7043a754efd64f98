/*
 * Packs three UInt32 values after the header, in the order result, point, gainCoin.
 */
using System;

namespace FishStructs
{
    public class protoRspClickRedPackage : MsgHead //主消息-赌场
    {
        // result  1红包未领取 2红包已领取
        public UInt32 result;
        // 点赞红包变积分
        public UInt32 point;
        // 直接上分红包
        public UInt32 gainCoin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);
            ba.write(point);
            ba.write(gainCoin);

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            // Reading follows the write order exactly; because all three fields share one type,
            // swapping lines in only one method would silently put values in the wrong fields
            // rather than fail.
            ba.read(out result);
            ba.read(out point);
            ba.read(out gainCoin);
        }
    }
}
