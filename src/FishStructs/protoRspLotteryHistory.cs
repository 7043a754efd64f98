/*
 * Sends a list of PartyLotteryResInfo entries behind a UInt32 count, with each entry written as
 * animal and then color. packData writes the count and then walks the list; getData reads the
 * count and creates one new entry per step, adding it to resInfo.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    public class protoRspLotteryHistory : MsgHead //主消息-赌场
    {
        // 开奖信息
        public List<PartyLotteryResInfo> resInfo = new List<PartyLotteryResInfo>();
        
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            // The list length is cast to UInt32 and written first. A list of three entries writes
            // 3 followed by six values: animal and color for each entry.
            UInt32 resInfo_size = (UInt32)resInfo.Count;
            ba.write(resInfo_size);
            foreach (var item in resInfo)
            {
                ba.write(item.animal);
                ba.write(item.color);
            }

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            UInt32 resInfo_size;
            UInt32 index_of_item = 0;
            PartyLotteryResInfo temp;

            ba.read(out resInfo_size);
            for (index_of_item = 0; index_of_item < resInfo_size; ++index_of_item)
            {
                // A new object for every entry keeps each added item separate; reusing one object
                // would make every slot in the list refer to the same entry.
                temp = new PartyLotteryResInfo();

                ba.read(out temp.animal);
                ba.read(out temp.color);
                resInfo.Add(temp);
            }

        }
    }
}
