/*
 * Language request naming a user and a language id, serialized as two uints between header and
 * tail.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoLanguageRequest : MsgHead
    {
        public protoLanguageRequest()
        {
            // The constructor fixes the message id, so callers set only uin and languageId before
            // packing.
            protocol_id = (uint)MsgType.LANGUAGE_REQUEST;
        }

        public uint uin;
        public uint languageId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.languageId);
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.languageId);
        }
    }
}
