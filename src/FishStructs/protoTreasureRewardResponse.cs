/*
 * Carries the reply to a reward claim: an unsigned result code and the reward coin amount. Both
 * are written in that order between the header and tail, and getData reads them back in the same
 * order.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoTreasureRewardResponse : MsgHead
	{
        public uint result;
        public uint rewardCoin;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.result);
            ba.write(this.rewardCoin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.rewardCoin);
        }
	}
}
