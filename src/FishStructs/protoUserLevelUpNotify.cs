/*
 * Announces a user's level-up. uin, level, a 64-bit exp and rewardId follow the header in both
 * directions.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserLevelUpNotify : MsgHead
	{
		public uint uin;
		public uint level;
		public ulong exp;
		public uint rewardId;

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(level);
			// exp is a ulong, unlike the surrounding uint fields, so its slot is wider on the
			// wire.
			ba.write(exp);
			ba.write(rewardId);
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out level);
			ba.read(out exp);
			ba.read(out rewardId);
		}
		public protoUserLevelUpNotify()
		{
		}

		public protoUserLevelUpNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
