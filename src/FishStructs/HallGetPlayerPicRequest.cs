/*
 * Request that sets protocol_id to HALL_GET_PLAYER_PIC_REQUEST on construction and carries type
 * plus a string data. It is packed as header, type, data and tail, and getData reads the header,
 * type and data in that same order.
 */
namespace FishStructs
{
	public class HallGetPlayerPicRequest : MsgHead
	{
		public HallGetPlayerPicRequest()
		{
			protocol_id = (uint)MsgType.HALL_GET_PLAYER_PIC_REQUEST;
		}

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
