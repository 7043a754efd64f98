/*
 * Holds alms and money after the header. The byte[] constructor decodes the header and both fields
 * at once, so the buffer must start with the header.
 */
namespace FishStructs
{
	public class AccountALMSInfoRespone : MsgHead
	{
		public AccountALMSInfoRespone()
		{
		}

		public AccountALMSInfoRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.alms);
			ba.write(this.money);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.alms);
			ba.read(ref this.money);
		}

		public uint alms;

		public uint money;
	}
}
