/*
 * Level reply: a uint level followed by two ulong values, exp and needExp, after the header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserLevelResponse : MsgHead
	{
		public uint level;
		public ulong exp;
		public ulong needExp;

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(level);
			// exp and needExp are written as ulong, so the reader must read 64-bit values at these
			// two positions.
			ba.write(exp);
			ba.write(needExp);
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out level);
			ba.read(out exp);
			ba.read(out needExp);
		}
		public protoUserLevelResponse()
		{
		}

		public protoUserLevelResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
