/*
 * Holds uin, type and number after the shared header. It can be built empty and filled by hand, or
 * decoded straight from a byte array.
 */
namespace FishStructs
{
	public class AccountRespone : MsgHead
	{
		public AccountRespone()
		{
		}

		public AccountRespone(byte[] data) : this()
		{
			// Decoding runs inside the constructor, so a short or misordered buffer surfaces as a
			// failure while the object is being constructed.
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.type);
			ba.write(this.number);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.type);
			ba.read(ref this.number);
		}

		public uint uin;

		public uint type;

		public uint number;
	}
}
