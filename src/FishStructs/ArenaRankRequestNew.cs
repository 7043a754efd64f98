/*
 * Sends uin, room_id and date_flag after the header. getData reads these three fields in the same
 * order that packData writes them.
 */
namespace FishStructs
{
	public class ArenaRankRequestNew : MsgHead
	{
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.room_id);
			ba.write(this.date_flag);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.room_id);
			ba.read(ref this.date_flag);
		}

		public uint uin;

		public uint room_id;

		public uint date_flag;
	}
}
