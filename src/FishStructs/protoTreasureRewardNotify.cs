/*
 * Encodes a treasure reward notification: the uin, a count-prefixed list of uint reward values,
 * and a key string, in that order. getData mirrors packData, reading the count first and then
 * exactly that many uints before it reads the key.
 */
namespace FishStructs
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class protoTreasureRewardNotify : MsgHead
	{
		public uint uin;
        public List<uint> vecReward = new List<uint>();
        public string key;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.uin);
			// The count goes first; for example, rewards {5, 9} are written as 2, 5, 9.
			uint uSize_tmp = (uint)this.vecReward.Count;
            ba.write(uSize_tmp);
            foreach (uint num in this.vecReward)
            {
                ba.write(num);
            }
            ba.write(this.key);
            packTail(ba);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.uin);
            uint i = 0u;
            ba.read(ref i);
            for (uint j = 0u; j < i; j++)
            {
                uint num = 0u;
                ba.read(ref num);
                this.vecReward.Add(num);
            }
            // The key follows the list, so it can be read only after every reward entry has been
            // consumed.
            ba.read(ref this.key);
        }
	}
}
