/*
 * Request carrying a numeric type and a string data. packData writes header, type, data and tail,
 * and getData reads them back in that order without consuming a tail; protocol_id is not set here.
 */
namespace FishStructs
{
	public class GetPlayerPicRequest : MsgHead
	{
		public uint type;

		public string data;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(type);
			ba.write(data);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref type);
			ba.read(ref data);
		}
	}
}
