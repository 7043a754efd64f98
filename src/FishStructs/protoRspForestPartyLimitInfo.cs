/*
 * Sends a variable-length list of PartyCoinLimitInfo entries as a UInt32 count followed by each
 * entry's roomId, coinLimit and roomNameKey. getData reads the count, then builds that many
 * entries field by field, so the per-entry field order must match packData exactly.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspForestPartyLimitInfo : MsgHead //主消息-赌场
    {
        // 每个雷普配置信息
        public List<PartyCoinLimitInfo> limitInfo = new List<PartyCoinLimitInfo>();
        
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            // The count goes first so the reader knows how many entries follow. For example, two
            // entries give 2, then the three fields of the first entry, then those of the second;
            // an empty list writes only 0.
            UInt32 limitInfo_size = (UInt32)limitInfo.Count;
            ba.write(limitInfo_size);
            foreach (var item in limitInfo)
            {
                ba.write(item.roomId);
                ba.write(item.coinLimit);
                ba.write(item.roomNameKey);
            }

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            UInt32 limitInfo_size;
            UInt32 index_of_item = 0;
            PartyCoinLimitInfo temp;

            ba.read(out limitInfo_size);
            for (index_of_item = 0; index_of_item < limitInfo_size; ++index_of_item)
            {
                temp = new PartyCoinLimitInfo();

                ba.read(out temp.roomId);
                ba.read(out temp.coinLimit);
                ba.read(out temp.roomNameKey);
                // Entries are appended to the existing list without clearing it, so reading into
                // an instance that already holds entries keeps them.
                limitInfo.Add(temp);
            }

        }
    }
}
