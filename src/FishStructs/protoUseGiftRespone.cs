/*
 * Encodes the reply to a gift use: an unsigned result followed by a count-prefixed list of
 * RewardInfo records. Each record is written as itemType, itemId, quantity and extra, and getData
 * reads them back in that order into new RewardInfo objects.
 */
namespace FishStructs
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class protoUseGiftRespone : MsgHead
	{
        public uint result;
        public List<RewardInfo> rewardList = new List<RewardInfo>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.result);
            // The count is written as a uint before the records, so an empty list produces just a
            // zero count.
            uint uSize_tmp = (uint)this.rewardList.Count;
            ba.write(uSize_tmp);
            foreach (RewardInfo item in this.rewardList)
            {
                ba.write(item.itemType);
                ba.write(item.itemId);
                ba.write(item.quantity);
                ba.write(item.extra);
            }
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.result);
            uint i = 0u;
            ba.read(ref i);
            // Exactly i records are read. Each new RewardInfo is appended, which leaves any
            // existing rewardList entries in place ahead of the decoded ones.
            for (uint j = 0u; j < i; j++)
            {
                RewardInfo item = new RewardInfo();
                ba.read(ref item.itemType);
                ba.read(ref item.itemId);
                ba.read(ref item.quantity);
                ba.read(ref item.extra);
                this.rewardList.Add(item);
            }
        }
	}
}
