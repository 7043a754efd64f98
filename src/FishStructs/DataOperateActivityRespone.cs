/*
 * Moves three uint fields, acti_id, data_id and status, between the header and the tail, so both
 * methods must keep the same field order.
 */
namespace FishStructs
{
	public class DataOperateActivityRespone: MsgHead
	{
		public uint acti_id;
		public uint data_id;
		public uint status;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.acti_id);
			ba.write (this.data_id);
			ba.write (this.status);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.acti_id);
			ba.read (ref this.data_id);
			ba.read (ref this.status);
		}
	}
}
