/*
 * Packs uin, roomId and moraWhat as three uints between header and tail. getData reads them back
 * after the header in identical order.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPmoraWhatRequest : MsgHead
    {
        public uint uin;

        public uint roomId;

        public uint moraWhat;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(moraWhat);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            // moraWhat is read last, after uin and roomId, just as packData writes it.
            ba.read(ref moraWhat);
        }
    }
}
