/*
 * Reply with three amount fields, three left* fields, two int codes and a message string, packed
 * after the header in a fixed order.
 */
namespace FishStructs
{
	public class Draw3rdWealthRespone: MsgHead
	{
		public long coin;
		public long ticket;
		public long money;
		public long leftCoin;
		public long leftTicket;
		public long leftMoney;
		public int result;
		public int ret_code;
		public string ret_msg;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.coin);
			ba.write (this.ticket);
			ba.write (this.money);
			ba.write (this.leftCoin);
			ba.write (this.leftTicket);
			ba.write (this.leftMoney);
			// The two int codes and the ret_msg string close the body, and getData reads them
			// last. Changing this order on only one side misaligns every field after it.
			ba.write (this.result);
			ba.write (this.ret_code);
			ba.write (this.ret_msg);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.coin);
			ba.read (ref this.ticket);
			ba.read (ref this.money);
			ba.read (ref this.leftCoin);
			ba.read (ref this.leftTicket);
			ba.read (ref this.leftMoney);
			ba.read (ref this.result);
			ba.read (ref this.ret_code);
			ba.read (ref this.ret_msg);
		}
	}
}
