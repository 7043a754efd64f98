/*
 * Asks to move a player to a seat, packing uin, room, table and seat after the base-class header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ChangeSeatRequest : MsgHead
	{
		/// <summary>
		/// The constructor stamps protocol_id, so the message type is in place before any packing.
		/// </summary>
		public ChangeSeatRequest()
		{
			protocol_id = (uint)MsgType.CHANGE_SEAT_REQUEST;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(roomId);
			ba.write(tableId);
			// seatId is a byte and comes last, after the three uint fields, matching the read
			// order in getData.
			ba.write(seatId);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref roomId);
			ba.read(ref tableId);
			ba.read(ref seatId);
		}

		public uint uin;

		public uint roomId;

		public uint tableId;

		public byte seatId;
	}
}
