/*
 * Carries a list of VipRoomInfo records through a ByteArray in both directions. packData writes
 * the header, a uint room count, each room's fields and then the tail. getData reads the header,
 * then the count and the same field sequence, into new VipRoomInfo objects. The two methods must
 * keep the same field order: the stream has no field tags, so a mismatch shifts every later read.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoVipRoomListResponse : MsgHead
    {

        /// <summary>
        /// getData appends to it, so a reused list keeps its old rooms.
        /// </summary>
        public List<VipRoomInfo> vipRoomList = new List<VipRoomInfo>();


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            uint count;
        
            packHeader(ba);
            {
                // The count goes first so the reader knows how many records follow; for 2 rooms
                // the stream holds 2, then 15 fields for the first room, then 15 for the second.
                count = (uint)vipRoomList.Count;
                ba.write(count);
                foreach (VipRoomInfo i in vipRoomList)
                {
                    ba.write(i.roomId);
                    ba.write(i.beginTime);
                    ba.write(i.endTime);
                    ba.write(i.vip);
                    ba.write(i.level);
                    ba.write(i.minCoin);
                    ba.write(i.gunlist);
                    ba.write(i.roomName);
                    ba.write(i.url);
                    ba.write(i.stayTime);
                    ba.write(i.costCoin);
                    ba.write(i.costTicket);
                    ba.write(i.costMoney);
                    ba.write(i.costItems);
                    ba.write(i.reserve1);
                }

            }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            uint length, count;
            VipRoomInfo item;

            getHeader(ba);
            ba.read(out length);
            // A count of 0 skips the loop and adds no rooms.
            for (count = 0; count < length; ++count)
            {
                // A fresh VipRoomInfo on each pass makes every added entry a separate object
                // rather than one object read over repeatedly.
                item = new VipRoomInfo();
                ba.read(out item.roomId);
                ba.read(out item.beginTime);
                ba.read(out item.endTime);
                ba.read(out item.vip);
                ba.read(out item.level);
                ba.read(out item.minCoin);
                ba.read(out item.gunlist);
                ba.read(out item.roomName); 
                ba.read(out item.url);
                ba.read(out item.stayTime);
                ba.read(out item.costCoin);
                ba.read(out item.costTicket);
                ba.read(out item.costMoney);
                ba.read(out item.costItems);
                ba.read(out item.reserve1);
                vipRoomList.Add(item);
            }
        }

    }
}
