/*
 * Carries the same publish record list as the last-publish message, plus a trailing uint type.
 * packData writes the header, the count, the records, type and the tail. getData reads the header,
 * the count, the records and then type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspAuctionPublish : MsgHead
    {
        public List<AuctionPublishInfo> auctionPublishInfo = new List<AuctionPublishInfo>();//物品整体(长度uint 类型)
        /// <summary>
        /// Written after every record, so a reader reaches it only after consuming the whole list.
        /// A wrong record count makes it land on the wrong bytes.
        /// </summary>
        public uint type;//type {0:支持人数, 1:总份数}


        //protoRspAuctionPublish

        public override void packData(ByteArray ba)
        {
            uint auctionPublishInfo_num = 0;
            packHeader(ba);
            auctionPublishInfo_num = (uint)auctionPublishInfo.Count;
            ba.write(auctionPublishInfo_num);
            // Each record has ten fields in a fixed order shared with getData. Any change here
            // needs the same change there.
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
            // type follows the list rather than preceding it, so its position depends on the
            // count. With 2 records it sits after twenty record fields.
            ba.write(type);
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
            // Fresh records are appended to the existing list, and type is read only once this
            // loop finishes.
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
            // This must stay the last read to mirror the write order in packData.
            ba.read(ref type);
        }
    }

}
