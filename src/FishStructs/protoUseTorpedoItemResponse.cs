/*
 * Holds the torpedo-item reply: result, item type and num. They are written after the header in
 * that order and read back the same way.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUseTorpedoItemResponse : MsgHead
	{
		public int result;
		public uint itemTypeId;
		public uint num;

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(itemTypeId);
			ba.write(num);
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out result);
			ba.read(out itemTypeId);
			ba.read(out num);
		}
		public protoUseTorpedoItemResponse()
		{
		}

		/// <summary>
		/// Parses a received buffer directly. The parameterless constructor runs first, then
		/// getData fills the fields.
		/// </summary>
		public protoUseTorpedoItemResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
