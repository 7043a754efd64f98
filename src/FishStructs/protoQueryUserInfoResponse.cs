/*
 * Holds a user's uin, vip and three strings, packed after the header in the order uin, vip, nick,
 * pic, signature. getData reads them in that same order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoQueryUserInfoResponse : MsgHead
	{
		public uint uin;

		public uint vip;

		public string nick;

		public string pic;

		public string signature;

		public protoQueryUserInfoResponse()
		{
		}

		/// <summary>
		/// Decodes the given bytes at once, so the object is populated when construction finishes;
		/// the parameterless constructor leaves every field at its default.
		/// </summary>
		public protoQueryUserInfoResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(vip);
			ba.write(nick);
			ba.write(pic);
			ba.write(signature);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref vip);
			ba.read(ref nick);
			ba.read(ref pic);
			ba.read(ref signature);
		}
	}
}
