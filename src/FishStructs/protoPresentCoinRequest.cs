/*
 * Carries a coin transfer request: uin, targetUin, a passwd string and coin, written after the
 * header and read back in the same order.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentCoinRequest:MsgHead
    {
	public uint uin;	public uint targetUin;	public string passwd;	public uint coin;
	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(targetUin);
            // The string sits between uint fields, so its encoded length decides where coin begins
            // when the message is read.
            ba.write(passwd);
            ba.write(coin);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref targetUin);
            ba.read(ref passwd);
            ba.read(ref coin);
        }
    }
}
