/*
 * Packs and unpacks a treasure reset request that carries a uin and a treasure id between the
 * MsgHead header and tail. getData must read the two uints in the same order that packData writes
 * them.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoTreasureResetRequest : MsgHead
	{
        public uint nUin;
        public uint nTreasureId;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.nUin);
            ba.write(this.nTreasureId);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.nUin);
            ba.read(ref this.nTreasureId);
        }
	}
}
