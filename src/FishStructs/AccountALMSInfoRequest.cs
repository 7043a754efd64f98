/*
 * Sends a single uin after the header. The constructor presets protocol_id, so a new instance
 * packs with its message type already set.
 */
namespace FishStructs
{
	public class AccountALMSInfoRequest : MsgHead
	{
		public AccountALMSInfoRequest()
		{
			protocol_id = (uint)MsgType.ACCOUNTALMSINFOREQUEST;
		}

		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
		}

		public uint uin;
	}
}
