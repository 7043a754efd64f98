/*
 * Carries uin, coin and bank_coin after the shared header. The read order in getData mirrors the
 * write order in packData field for field.
 */
namespace FishStructs
{
	public class AccessBankCoinRespone : MsgHead
	{
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.coin);
			ba.write(this.bank_coin);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.coin);
			ba.read(ref this.bank_coin);
		}

		public uint uin;

		public uint coin;

		public uint bank_coin;
	}
}
