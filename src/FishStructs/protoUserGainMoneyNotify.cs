/*
 * Reports money a user gained from a fish instance. uin, money and fishInsId follow the header in
 * both packData and getData.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserGainMoneyNotify : MsgHead
	{
		public uint uin;
		public uint money;
		public uint fishInsId;

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(money);
			ba.write(fishInsId);
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out money);
			ba.read(out fishInsId);
		}
		public protoUserGainMoneyNotify()
		{
		}

		/// <summary>
		/// Convenience constructor that decodes a raw byte buffer via getData.
		/// </summary>
		public protoUserGainMoneyNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
