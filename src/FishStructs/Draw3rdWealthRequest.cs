/*
 * Request holding a uin and three long amounts, coin, ticket and money, in that wire order.
 */
namespace FishStructs
{
	public class Draw3rdWealthRequest: MsgHead
	{
		public uint uin;
		public long coin;
		public long ticket;
		public long money;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			// The uint uin comes first and the long amounts follow, each written through the
			// overload of its declared type.
			ba.write (this.uin);
			ba.write (this.coin);
			ba.write (this.ticket);
			ba.write (this.money);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.uin);
			ba.read (ref this.coin);
			ba.read (ref this.ticket);
			ba.read (ref this.money);
		}
	}
}
