/*
 * Wraps a single string, test, between the header and the tail, and reads it back after the
 * header.
 */
namespace FishStructs
{
	public class Echo: MsgHead
	{
		public string test;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write (this.test);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			ba.read (ref this.test);
		}
	}
}
