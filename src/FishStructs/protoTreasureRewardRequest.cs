/*
 * Packs and unpacks a reward claim request holding a uin, a reward id and a key string, written in
 * that order after the header and before the tail. getData reads the same three fields back in the
 * same order.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoTreasureRewardRequest : MsgHead
    {
        public uint uin;
        public uint rewardId;
        public string key;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.rewardId);
            ba.write(this.key);
            packTail(ba);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.rewardId);
            ba.read(ref this.key);
        }
	}
}
