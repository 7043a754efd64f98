/*
 * Converts a list of ongoing auction share entries to and from a ByteArray. On write it emits the
 * header, a uint count, seven fields per entry and the tail. On read it takes the header, the
 * count and the entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspAuctionOnGoing : MsgHead
    {
        /// <summary>
        /// This list is the only payload after the header, and its Count becomes the uint prefix.
        /// </summary>
        public List<AuctionShareNotify> auctionShareNotify = new List<AuctionShareNotify>();//物品整体(长度uint 类型)


        //protoRspAuctionOnGoing

        public override void packData(ByteArray ba)
        {
            uint auctionShareNotify_num = 0;
            packHeader(ba);
            auctionShareNotify_num = (uint)auctionShareNotify.Count;
            ba.write(auctionShareNotify_num);
            // The per-entry layout matches the share-result message, but no result code precedes
            // the count here. The two messages therefore cannot be decoded with each other's
            // getData.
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
            ba.read(ref auctionShareNotify_num);
            // Reads exactly the announced number of entries, so a count of 0 leaves the list
            // unchanged. Entries are appended rather than replacing earlier contents.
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
