/*
 * Packs and unpacks a request holding uin, limitId and version after the shared header, with
 * packData and getData using the same field order so both ends agree.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserLimitRequest : MsgHead
	{
		public uint uin;

		public uint limitId;

		public uint version;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( limitId );
			ba.write( version );
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref limitId );
			ba.read( ref version );
		}
	}
}
