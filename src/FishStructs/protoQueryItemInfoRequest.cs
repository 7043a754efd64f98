/*
 * Request about one item that carries uin and then itemTypeId after the header; packData and
 * getData must keep that order because the fields are read back by position alone.
 */
namespace FishStructs
{
    public class protoQueryItemInfoRequest:MsgHead
    {
        public uint uin;

        public uint itemTypeId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemTypeId);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
        }
    }
}
