/*
 * Serializes a request holding uin, itemid and num as three uints after the message header;
 * getData must read them in exactly the order packData writes them: uin, itemid, num.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class Exchange3rdItemReq : MsgHead
	{
		public uint uin;

		public uint itemid;

		public uint num;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.itemid);
			ba.write(this.num);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.itemid);
			ba.read(ref this.num);
		}
	}
}
