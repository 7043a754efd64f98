/*
 * Carries the present condition reply: six uint fields from vip through totalRecharge, packed
 * after the header and read back in the same order. The byte[] constructor decodes them when the
 * object is created.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentCondResponse:MsgHead
    {
	public uint vip;	public uint presentLimitEveryTime;	public uint type;	public uint reverse2;	public uint level;	public uint totalRecharge;
        public protoPresentCondResponse()
        {
        }

        public protoPresentCondResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(vip);
            ba.write(presentLimitEveryTime);
            ba.write(type);
            // reverse2 is written like any other field and holds its slot, so dropping it would
            // shift where level and totalRecharge are read.
            ba.write(reverse2);
            ba.write(level);
            ba.write(totalRecharge);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref vip);
            ba.read(ref presentLimitEveryTime);
            ba.read(ref type);
            ba.read(ref reverse2);
            ba.read(ref level);
            ba.read(ref totalRecharge);
        }
    }
}
