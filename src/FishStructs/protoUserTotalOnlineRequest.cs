/*
 * Packs and unpacks a request whose only body field is uin; the constructor tags it with its
 * message type.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserTotalOnlineRequest : MsgHead
	{
		public protoUserTotalOnlineRequest()
		{
			// Sets protocol_id to the total-online request id when the object is created, before
			// any packing.
			protocol_id = (uint)MsgType.USER_TOTAL_ONLINE_REQUEST;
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
