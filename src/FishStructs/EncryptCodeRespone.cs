/*
 * Message of ten uint fields, code followed by reverse1 through reverse9, packed after the header
 * and read back in the same sequence.
 */
namespace FishStructs
{
	public class EncryptCodeRespone: MsgHead
	{
		public uint code;
		public uint reverse1;
		public uint reverse2;
		public uint reverse3;
		public uint reverse4;
		public uint reverse5;
		public uint reverse6;
		public uint reverse7;
		public uint reverse8;
		public uint reverse9;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.code);
			// Each reverse field is written even when it was never set, in which case it holds the
			// uint default 0. The message therefore always carries all ten values.
			ba.write (this.reverse1);
			ba.write (this.reverse2);
			ba.write (this.reverse3);
			ba.write (this.reverse4);
			ba.write (this.reverse5);
			ba.write (this.reverse6);
			ba.write (this.reverse7);
			ba.write (this.reverse8);
			ba.write (this.reverse9);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.code);
			ba.read (ref this.reverse1);
			ba.read (ref this.reverse2);
			ba.read (ref this.reverse3);
			ba.read (ref this.reverse4);
			ba.read (ref this.reverse5);
			ba.read (ref this.reverse6);
			ba.read (ref this.reverse7);
			ba.read (ref this.reverse8);
			ba.read (ref this.reverse9);
		}
	}
}
