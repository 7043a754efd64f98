/*
 * Sends a player uin and a short gun id after the base-class header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ChangeGunRequest : MsgHead
	{
		/// <summary>
		/// protocol_id is set when the object is built, so callers only fill uin and id before
		/// packing.
		/// </summary>
		public ChangeGunRequest()
		{
			protocol_id = (uint)MsgType.CHANGEGUNREQUEST;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(id);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref id);
		}

		public uint uin;

		public short id;
	}
}
