/*
 * Encodes and decodes a list of auction publish records. packData emits the header, a uint record
 * count, ten fields per record and the tail. getData consumes the header, the count and the
 * records in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspAuctionLastPublish : MsgHead
    {
        /// <summary>
        /// This list travels only as its Count prefix followed by the per-record fields, so an
        /// empty list produces a lone count of 0.
        /// </summary>
        public List<AuctionPublishInfo> auctionPublishInfo = new List<AuctionPublishInfo>();//物品整体(长度uint 类型)


        //protoRspAuctionLastPublish

        public override void packData(ByteArray ba)
        {
            uint auctionPublishInfo_num = 0;
            packHeader(ba);
            auctionPublishInfo_num = (uint)auctionPublishInfo.Count;
            ba.write(auctionPublishInfo_num);
            // The field order, including winnerName between winnerShare and publishTime, must
            // match getData exactly. Nothing on the wire tags which value belongs to which field.
            foreach (AuctionPublishInfo a in auctionPublishInfo)
            {
                ba.write(a.index);
                ba.write(a.itemId);
                ba.write(a.periods);
                ba.write(a.totalShare);
                ba.write(a.userShare);
                ba.write(a.winnerShare);
                ba.write(a.winnerName);
                ba.write(a.publishTime);
                ba.write(a.bWin);
                ba.write(a.countDown);
            }
            packTail(ba);
            return;
        }

        public override void getData(ByteArray ba)
        {
            uint auctionPublishInfo_num = 0;
            uint auctionPublishInfo_01 = 0;
            AuctionPublishInfo aAuctionPublishInfo;
            getHeader(ba);
            ba.read(ref auctionPublishInfo_num);
            // Each iteration builds a fresh AuctionPublishInfo and adds it to the existing list. A
            // count of 2 therefore adds two entries on top of any already present.
            for (auctionPublishInfo_01 = 0; auctionPublishInfo_01 < auctionPublishInfo_num; auctionPublishInfo_01++)
            {
                aAuctionPublishInfo = new AuctionPublishInfo();
                ba.read(ref aAuctionPublishInfo.index);
                ba.read(ref aAuctionPublishInfo.itemId);
                ba.read(ref aAuctionPublishInfo.periods);
                ba.read(ref aAuctionPublishInfo.totalShare);
                ba.read(ref aAuctionPublishInfo.userShare);
                ba.read(ref aAuctionPublishInfo.winnerShare);
                ba.read(ref aAuctionPublishInfo.winnerName);
                ba.read(ref aAuctionPublishInfo.publishTime);
                ba.read(ref aAuctionPublishInfo.bWin);
                ba.read(ref aAuctionPublishInfo.countDown);

                auctionPublishInfo.Add(aAuctionPublishInfo);
            }
        }
    }

}
