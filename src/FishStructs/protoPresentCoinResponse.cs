/*
 * Carries a coin transfer reply whose result is a signed int, unlike the uint fields around it,
 * followed by a uint value.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentCoinResponse:MsgHead
    {
	public int result;	public uint value;
	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // Because result is an int, the int overloads of write and read must be the ones that
            // pair up here.
            ba.write(result);
            ba.write(value);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref value);
        }
    }
}
