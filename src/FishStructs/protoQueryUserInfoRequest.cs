/*
 * Request holding one uin; its constructor presets protocol_id from
 * MsgType.QUERY_USER_INFO_REQUEST. packData then writes the header, uin and tail, and getData
 * reads uin after the header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoQueryUserInfoRequest : MsgHead
	{
		public protoQueryUserInfoRequest()
		{
			protocol_id = (uint)MsgType.QUERY_USER_INFO_REQUEST;
		}

		public uint uin;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
}
