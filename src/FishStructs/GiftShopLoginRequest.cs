/*
 * Login request whose constructor stamps protocol_id, so callers only set uin. packData then
 * writes header, uin and tail, and getData reads the header and uin back.
 */
namespace FishStructs
{
	public class GiftShopLoginRequest : MsgHead
	{
		public GiftShopLoginRequest()
		{
			protocol_id = (uint)MsgType.GIFTSHOP_LOGIN_REQUEST;
		}

		public uint uin;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
}
