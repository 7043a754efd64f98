/*
 * Login response with uin and two strings, token and reserve, written as header, uin, token,
 * reserve and tail and read back in that order. The byte-array constructor decodes a received
 * buffer at once.
 */
namespace FishStructs
{
	public class GiftShopLoginResponse : MsgHead
	{
		public uint uin;

		public string token;

		public string reserve;

		public GiftShopLoginResponse()
		{
		}

		public GiftShopLoginResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(token);
			ba.write(reserve);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref token);
			ba.read(ref reserve);
		}
	}
}
