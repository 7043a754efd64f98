/*
 * Serializes a request holding only a uin; the constructor presets protocol_id to
 * GETNICKIFUPDATEREQUEST, so a new instance already carries its message type.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class GetNickIfUpdateRequest : MsgHead
	{
		public GetNickIfUpdateRequest()
		{
			protocol_id = (uint)MsgType.GETNICKIFUPDATEREQUEST;
		}

		public uint uin;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
		}
	}
}
