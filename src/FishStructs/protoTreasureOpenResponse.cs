/*
 * Serializes and parses the reply to a treasure-open request: a result code, treasure id, open
 * type and index, then a count-prefixed list of chest items. getData reads fields by position,
 * with no tags, so its order must match packData exactly, including the per-item order nIndex,
 * nId, nStatus, nNumber.
 */
namespace FishStructs
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class protoTreasureOpenResponse : MsgHead
	{
        public int nResult;
        public uint nTreasureId;
        public byte nOpenType;
        public uint nIndex;
        public List<ChestItem> vecChestList = new List<ChestItem>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.nResult);
            ba.write(this.nTreasureId);
            ba.write(this.nOpenType);
            ba.write(this.nIndex);
            // The list length is written as a uint ahead of the items so the reader knows how many
            // four-field records follow; an empty list writes only a zero count.
            uint uSize_tmp = (uint)this.vecChestList.Count;
            ba.write(uSize_tmp);
            foreach (ChestItem item in this.vecChestList)
            {
                ba.write(item.nIndex);
                ba.write(item.nId);
                ba.write(item.nStatus);
                ba.write(item.nNumber);
            }
            packTail(ba);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.nResult);
            ba.read(ref this.nTreasureId);
            ba.read(ref this.nOpenType);
            ba.read(ref this.nIndex);
            uint i = 0u;
            ba.read(ref i);
            // Decoded items are appended, so any entries already in vecChestList stay ahead of
            // them.
            for (uint num = 0u; num < i; num++)
            {
                ChestItem item = new ChestItem();
                ba.read(ref item.nIndex);
                ba.read(ref item.nId);
                ba.read(ref item.nStatus);
                ba.read(ref item.nNumber);
                this.vecChestList.Add(item);
            }
        }
	}
}
