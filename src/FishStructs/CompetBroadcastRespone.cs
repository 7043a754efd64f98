/*
 * Carries a string payload and a room id, written after the header and read back in that same
 * order.
 */
namespace FishStructs
{
	public class CompetBroadcastRespone: MsgHead
	{
		public string data;
		public uint roomid;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.data);
			ba.write (this.roomid);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.data);
			ba.read (ref this.roomid);
		}
	}
}
