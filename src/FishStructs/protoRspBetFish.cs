/*
 * Holds the reply to a fish bet as four uint fields. packData writes them between the header and
 * the tail, and getData reads them back in the same order.
 */
using UnityEngine;


namespace FishStructs
{
    public class protoRspBetFish : MsgHead
    {
        public uint errCode;// 错误码 

        public uint result;//是否爆炸(0没爆炸, 1爆炸)
        public uint gainCoin;//奖励金币
        /// <summary>
        /// Being a uint, this value cannot go below zero, so the "&lt;=0" case can only be 0.
        /// </summary>
        public uint nextCost;//下次下注花费(<=0 表示一下不可再次下注)


        //protoRspBetFish

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(errCode);
            ba.write(result);
            ba.write(gainCoin);
            ba.write(nextCost);
            packTail(ba);
            return;
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref errCode);
            ba.read(ref result);
            ba.read(ref gainCoin);
            ba.read(ref nextCost);
        }
    }
}
