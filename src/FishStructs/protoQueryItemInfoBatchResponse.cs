/*
 * Carries a list of item dictionary entries, each sent as sixteen fields in a fixed order behind a
 * uint count. packData writes the header, the count and every entry's fields, then packTail.
 * getData is also run by the byte-array constructor. It reads the header and the count, then
 * builds and appends one DictItemInfo per entry.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoQueryItemInfoBatchResponse:MsgHead
    {
        public List<DictItemInfo> infoList = new List<DictItemInfo>();

        public protoQueryItemInfoBatchResponse()
        {
        }

        /// <summary>
        /// Parses the whole message during construction; the list already exists from its field
        /// initializer, so getData can append to it.
        /// </summary>
        public protoQueryItemInfoBatchResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // An empty list writes only a count of zero, which getData turns into no entries.
            uint count = (uint)this.infoList.Count;
            ba.write(count);
            foreach (DictItemInfo dictItemInfo in this.infoList)
            {
                ba.write(dictItemInfo.itemTypeId);
                ba.write(dictItemInfo.itemName);
                ba.write(dictItemInfo.itemClass);
                ba.write(dictItemInfo.pngUrl);
                ba.write(dictItemInfo.itemDesc);
                ba.write(dictItemInfo.buyPrice);
                ba.write(dictItemInfo.buyCurrencyType);
                ba.write(dictItemInfo.sellPrice);
                ba.write(dictItemInfo.sellCurrencyType);
                ba.write(dictItemInfo.minPresentNum);
                // reverse1 to reverse6 belong to each entry's layout, so dropping or reordering
                // any of them shifts every later field for the reader.
                ba.write(dictItemInfo.reverse1);
                ba.write(dictItemInfo.reverse2);
                ba.write(dictItemInfo.reverse3);
                ba.write(dictItemInfo.reverse4);
                ba.write(dictItemInfo.reverse5);
                ba.write(dictItemInfo.reverse6);
            }
            this.packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint count = 0u;
            ba.read(ref count);
            for (uint i = 0u; i < count; i++)
            {
                DictItemInfo dictItemInfo = new DictItemInfo();
                // The reads must mirror the write order above exactly, because each read takes the
                // next value in the stream and nothing marks which field it belongs to.
                ba.read(ref dictItemInfo.itemTypeId);
                ba.read(ref dictItemInfo.itemName);
                ba.read(ref dictItemInfo.itemClass);
                ba.read(ref dictItemInfo.pngUrl);
                ba.read(ref dictItemInfo.itemDesc);
                ba.read(ref dictItemInfo.buyPrice);
                ba.read(ref dictItemInfo.buyCurrencyType);
                ba.read(ref dictItemInfo.sellPrice);
                ba.read(ref dictItemInfo.sellCurrencyType);
                ba.read(ref dictItemInfo.minPresentNum);
                ba.read(ref dictItemInfo.reverse1);
                ba.read(ref dictItemInfo.reverse2);
                ba.read(ref dictItemInfo.reverse3);
                ba.read(ref dictItemInfo.reverse4);
                ba.read(ref dictItemInfo.reverse5);
                ba.read(ref dictItemInfo.reverse6);
                this.infoList.Add(dictItemInfo);
            }
        }
    }
}
