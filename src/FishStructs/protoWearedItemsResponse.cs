/*
 * Serializes a flat list of uint item ids after the message header: a uint count, then each id,
 * then the tail. getData reads the same layout back without a tail and appends to itemList.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoWearedItemsResponse : MsgHead
    {
        public List<uint> itemList = new List<uint>();
        
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            // A count of zero writes just the count, so an empty list round-trips to an empty
            // list.
            uint listCount = (uint)itemList.Count;
            ba.write(listCount);
            foreach (var item in itemList)
            {
                ba.write(item);
            }

            packTail(ba);
        }
        
        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            uint listCount = 0;
            ba.read(ref listCount);
            for (uint i = 0; i < listCount; i++)
            {
                uint item = 0;
                ba.read(ref item);
                itemList.Add(item);
            }
        }
    }
}
