/*
 * Carries worn item ids for several users as a nested list: a uint user count, then for each user
 * its uin, a uint id count and the ids, followed by the tail when packing. The byte[] constructor
 * parses a received buffer straight into syncList. getData appends rather than clearing, so
 * reading into a reused instance accumulates entries.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoWearedItemsSync : MsgHead
    {
        public List<UserWearedItems> syncList = new List<UserWearedItems>();

        public protoWearedItemsSync()
        {
        }

        public protoWearedItemsSync(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            uint listOut = (uint)syncList.Count;
            ba.write(listOut);
            foreach (var item in syncList)
            {
                ba.write(item.uin);
                var outList = (uint) item.itemList.Count;
                ba.write(outList);
                foreach (var i1 in item.itemList)
                {
                    ba.write(i1);
                }
            }

            packTail(ba);
        }
        
        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            uint listOut = 0;
            ba.read(ref listOut);
            // Example: counts of 2, then uin A with 1 id and uin B with 0 ids, give two entries,
            // the second with an empty itemList.
            for (uint i = 0; i < listOut; i++)
            {
                var item = new UserWearedItems();
                ba.read(ref item.uin);

                uint outList = 0;
                ba.read(ref outList);
                for (uint j = 0; j < outList; j++)
                {
                    uint itemId = 0;
                    ba.read(ref itemId);
                    item.itemList.Add(itemId);
                }

                syncList.Add(item);
            }
        }
        
    }
}
