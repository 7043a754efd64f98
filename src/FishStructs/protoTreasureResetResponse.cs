/*
 * Packs and unpacks the reply to a treasure reset: a signed result code followed by the treasure
 * id, framed by packHeader and packTail. getData reads both fields back in that same order.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoTreasureResetResponse : MsgHead
	{
        public int nResult;
        public uint nTreasureId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.nResult);
            ba.write(this.nTreasureId);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.nResult);
            ba.read(ref this.nTreasureId);
        }
	}
}
