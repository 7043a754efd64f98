/*
 * Serializes uin, coin_num, flag and passwd between the shared header and packTail. getData reads
 * them back in the same order, so both methods must change together.
 */
namespace FishStructs
{
	public class AccessBankCoinRequest : MsgHead
	{
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.coin_num);
			ba.write(this.flag);
			ba.write(this.passwd);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.coin_num);
			ba.read(ref this.flag);
			ba.read(ref this.passwd);
		}

		public uint uin;

		public uint coin_num;

		public uint flag;

		public string passwd;
	}
}
