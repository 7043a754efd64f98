/*
 * Provides the shared header of data_len, protocol_id and check_data for every message. Subclasses
 * call packHeader, write their body, then call packTail last, because packTail depends on the
 * finished buffer.
 */
namespace FishStructs
{
	public class MsgHead
	{
		public virtual void packData(ByteArray ba)
		{
			this.packHeader(ba);
			this.packTail(ba);
		}

		public virtual void getData(ByteArray ba)
		{
			this.getHeader(ba);
		}

		protected void packHeader(ByteArray ba)
		{
			ba.write(this.data_len);
			ba.write(this.protocol_id);
			ba.write(this.check_data);
		}

		protected void packTail(ByteArray ba)
		{
			// The total buffer size becomes data_len at offset 0. The CRC64 of the whole buffer is
			// then written at offset 8, where packHeader placed check_data.
			this.data_len = (uint)ba.size;
			ba.update(this.data_len, 0);
			this.check_data = Crc64.CRC64.Compute(ba.getBytes());
			ba.update(this.check_data, 8);
		}

		protected void getHeader(ByteArray ba)
		{
			ba.read(ref this.data_len);
			ba.read(ref this.protocol_id);
			ba.read(ref this.check_data);
		}

		public uint data_len;

		public uint protocol_id;

		public ulong check_data;
	}
}
