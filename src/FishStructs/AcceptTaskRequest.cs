/*
 * Encodes a task-acceptance message as the shared header, then uin and task_id, with packTail
 * filling in length and checksum.
 */
namespace FishStructs
{
	public class AcceptTaskRequest : MsgHead
	{
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.task_id);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.task_id);
		}

		public uint uin;

		public uint task_id;
	}
}
