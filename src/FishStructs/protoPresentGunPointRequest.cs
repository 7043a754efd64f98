/*
 * Carries a single uin between the header and the tail; getData reads the header and then that one
 * uint.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentGunPointRequest:MsgHead
    {
	    public uint uin;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
