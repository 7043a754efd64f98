/*
 * Request carrying uin and then lottery_id, both uints, after the common header; packData frames
 * them with packHeader and packTail, and getData must read them in the same order because fields
 * are found only by position.
 */
namespace FishStructs
{
    public class protoQueryTreasureChestInfoRequest:MsgHead
    {
        public uint uin;

        public uint lottery_id;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.lottery_id);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.lottery_id);
        }
    }
}
