/*
 * Serializes and parses a list of auction item records for this message. packData writes the
 * header, a uint entry count, eleven fields per record and then the tail. getData reads the
 * header, the count and the records back in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspAuctionItemInfo : MsgHead
    {
        /// <summary>
        /// This list is the only payload. Its Count goes on the wire as a uint ahead of the
        /// records, so an empty list sends just a count of 0.
        /// </summary>
        public List<AuctionItemInfo> auctionItemInfo = new List<AuctionItemInfo>();//竞拍物品(长度uint 类型)


        //protoRspAuctionItemInfo

        public override void packData(ByteArray ba)
        {
            uint auctionItemInfo_num = 0;
            packHeader(ba);
            auctionItemInfo_num = (uint)auctionItemInfo.Count;
            ba.write(auctionItemInfo_num);
            // The order of these writes fixes the wire layout. Any added, removed or reordered
            // field must be mirrored in getData, or every later field is decoded misaligned.
            foreach (AuctionItemInfo a in auctionItemInfo)
            {
                ba.write(a.index);
                ba.write(a.itemId);
                ba.write(a.periods);
                ba.write(a.totalShare);
                ba.write(a.singleShare);
                ba.write(a.currencyType);
                ba.write(a.price);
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
            uint auctionItemInfo_num = 0;
            uint auctionItemInfo_01 = 0;
            AuctionItemInfo aAuctionItemInfo;
            getHeader(ba);
            ba.read(ref auctionItemInfo_num);
            // With a count of 3, the loop reads three records of eleven fields each. Decoded
            // records are appended to whatever the list already holds, so reusing an instance
            // keeps its old entries.
            for (auctionItemInfo_01 = 0; auctionItemInfo_01 < auctionItemInfo_num; auctionItemInfo_01++)
            {
                aAuctionItemInfo = new AuctionItemInfo();
                ba.read(ref aAuctionItemInfo.index);
                ba.read(ref aAuctionItemInfo.itemId);
                ba.read(ref aAuctionItemInfo.periods);
                ba.read(ref aAuctionItemInfo.totalShare);
                ba.read(ref aAuctionItemInfo.singleShare);
                ba.read(ref aAuctionItemInfo.currencyType);
                ba.read(ref aAuctionItemInfo.price);
                ba.read(ref aAuctionItemInfo.currentShare);
                ba.read(ref aAuctionItemInfo.userShare);
                ba.read(ref aAuctionItemInfo.status);
                ba.read(ref aAuctionItemInfo.countDown);

                auctionItemInfo.Add(aAuctionItemInfo);
            }
        }
    }

}
