/*
 * Sends a single uin after the header. The constructor presets protocol_id, so callers need not
 * set the message type themselves.
 */
namespace FishStructs
{
	public class AccountALMSRequest : MsgHead
	{
		public AccountALMSRequest()
		{
			protocol_id = (uint)MsgType.ACCOUNTALMSREQUEST;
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
