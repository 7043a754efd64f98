/*
 * Packs and unpacks a request whose only body field after the header is uin.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserNickRequest : MsgHead
	{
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
