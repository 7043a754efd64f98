using System.Runtime.CompilerServices;

namespace FishStructs
{
	/// <summary>
	/// Decodes a seat-change result with the room, table and seat ids, either into a new instance
	/// or straight from raw bytes.
	/// </summary>
	public class ChangeSeatRespone : MsgHead
	{
		public ChangeSeatRespone()
		{
		}

		/// <summary>
		/// Chains to the empty constructor, then wraps the buffer in a ByteArray and decodes it, so
		/// the fields are filled once construction ends.
		/// </summary>
		public ChangeSeatRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(roomId);
			ba.write(tableId);
			ba.write(seatId);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// result is read before the ids, matching packData; reordering either side would shift
			// every later field.
			ba.read(ref result);
			ba.read(ref roomId);
			ba.read(ref tableId);
			ba.read(ref seatId);
		}

		public int result;

		public uint roomId;

		public uint tableId;

		public byte seatId;
	}
}
