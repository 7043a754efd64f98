/*
 * Packs a uin and a task id after the header, and getData must read them in the order packData
 * writes them.
 */
namespace FishStructs
{
	public class CompleteTaskRequest: MsgHead
	{
		public uint uin;
		public uint task_id;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.uin);
			ba.write (this.task_id);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.uin);
			ba.read (ref this.task_id);
		}
	}
}
