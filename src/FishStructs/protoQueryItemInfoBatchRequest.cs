/*
 * Builds and parses a batch item query made of a uin followed by a list of item type ids with a
 * count in front. The constructor sets protocol_id. packData writes the count and then each id.
 * getData reads the count and loops that many times, adding one id per pass.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoQueryItemInfoBatchRequest:MsgHead
    {
        public protoQueryItemInfoBatchRequest()
        {
            protocol_id = (uint)MsgType.QUERY_ITEM_INFO_BATCH_REQUEST;
        }

        public uint uin;

        public List<uint> vecItemTypeId = new List<uint>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            // The count goes out before the ids so the reader knows how many uints follow; three
            // ids give the sequence uin, 3, id, id, id.
            uint count = (uint)this.vecItemTypeId.Count;
            ba.write(count);
            foreach (uint itemTypeId in this.vecItemTypeId)
            {
                ba.write(itemTypeId);
            }
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref this.uin);
            uint count = 0u;
            ba.read(ref count);
            for (uint i = 0u; i < count; i++)
            {
                uint itemTypeId = 0u;
                ba.read(ref itemTypeId);
                // Ids are appended to the list, so parsing into an instance that already holds ids
                // keeps the old ones in front of the new.
                this.vecItemTypeId.Add(itemTypeId);
            }
        }
    }
}
