/*
 * Carries a reply of three uints, value, point and recharge, written after the header in that
 * order and read back in the same order by getData.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentGunPointResponse:MsgHead
    {
	    public uint value;	public uint point;	public uint recharge;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(value);
            ba.write(point);
            ba.write(recharge);
            packTail(ba);
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref value);
            ba.read(ref point);
            ba.read(ref recharge);
        }
    }
}
