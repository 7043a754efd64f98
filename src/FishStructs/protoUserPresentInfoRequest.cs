/*
 * Packs and unpacks a request whose only body field is uin; the constructor sets its message type.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserPresentInfoRequest : MsgHead
	{
		public protoUserPresentInfoRequest()
		{
			// Each new instance gets the present-info request id, so callers do not set
			// protocol_id themselves.
			protocol_id = (uint)MsgType.USER_PRESENT_INFO_REQUEST;
		}

		public uint uin;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref uin );
		}
	}
}
