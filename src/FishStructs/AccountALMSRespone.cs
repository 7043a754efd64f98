/*
 * Packs and reads alms and money after the header. Unlike the info response, it has no constructor
 * that decodes raw bytes.
 */
namespace FishStructs
{
	public class AccountALMSRespone : MsgHead
	{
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
