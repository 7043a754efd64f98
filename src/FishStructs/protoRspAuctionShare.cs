/*
 * Reports the outcome of an auction share request together with a list of share entries. The
 * result code is written right after the header and before the uint entry count. getData reads
 * them back in that order.
 */
using UnityEngine;
using System.Collections.Generic;


namespace FishStructs
{
    public class protoRspAuctionShare : MsgHead
    {
        /// <summary>
        /// Decoded before the list, so it is available even when the entry count is 0.
        /// </summary>
        public uint result;//竞拍份额结果(0成功 1结束 2跟拍失败 3份额不足 4状态错误)
        public List<AuctionShareNotify> auctionShareNotify = new List<AuctionShareNotify>();//物品整体(长度uint 类型)


        //protoRspAuctionShare

        public override void packData(ByteArray ba)
        {
            uint auctionShareNotify_num = 0;
            packHeader(ba);
            // result must precede the count. Moving it after the list would misalign every entry
            // field when decoding.
            ba.write(result);
            auctionShareNotify_num = (uint)auctionShareNotify.Count;
            ba.write(auctionShareNotify_num);
            foreach (AuctionShareNotify a in auctionShareNotify)
            {
                ba.write(a.index);
                ba.write(a.itemId);
                ba.write(a.periods);
                ba.write(a.currentShare);
                ba.write(a.userShare);
                ba.write(a.status);
                ba.write(a.countDown);
            }
            packTail(ba);
            return;
        }

        public override void getData(ByteArray ba)
        {
            uint auctionShareNotify_num = 0;
            uint auctionShareNotify_01 = 0;
            AuctionShareNotify aAuctionShareNotify;
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref auctionShareNotify_num);
            // Each announced entry is read as seven fields and appended to the existing list, so a
            // reused instance accumulates entries.
            for (auctionShareNotify_01 = 0; auctionShareNotify_01 < auctionShareNotify_num; auctionShareNotify_01++)
            {
                aAuctionShareNotify = new AuctionShareNotify();
                ba.read(ref aAuctionShareNotify.index);
                ba.read(ref aAuctionShareNotify.itemId);
                ba.read(ref aAuctionShareNotify.periods);
                ba.read(ref aAuctionShareNotify.currentShare);
                ba.read(ref aAuctionShareNotify.userShare);
                ba.read(ref aAuctionShareNotify.status);
                ba.read(ref aAuctionShareNotify.countDown);

                auctionShareNotify.Add(aAuctionShareNotify);
            }
        }
    }

}
