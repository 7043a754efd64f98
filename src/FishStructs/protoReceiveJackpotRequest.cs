/*
 * Writes uin and then roomId between header and tail. getData reads them in that order, so
 * reordering either method alone swaps the two values.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoReceiveJackpotRequest : MsgHead
	{
		public uint uin;

		public uint roomId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(roomId);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref roomId);
		}
	}
}
