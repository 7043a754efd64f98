/*
 * Request naming a uin, room, table and seat, and the only message in these files whose
 * constructor sets protocol_id.
 */
namespace FishStructs
{
	public class EnterSpecifySeatRequest: MsgHead
	{
		public EnterSpecifySeatRequest()
		{
			protocol_id = (uint)MsgType.ENTER_SPECIFY_SEAT_REQUEST;
		}

		public uint uin;
		public uint roomId;
		public uint tableId;
		public ushort seatId;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.uin);
			ba.write (this.roomId);
			ba.write (this.tableId);
			// seatId is a ushort while the other ids are uints, so getData's ref read needs a
			// matching ushort overload on ByteArray.
			ba.write (this.seatId);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.uin);
			ba.read (ref this.roomId);
			ba.read (ref this.tableId);
			ba.read (ref this.seatId);
		}
	}
}
