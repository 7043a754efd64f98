/*
 * Packs and unpacks a reply holding an int result and a nick string after the header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserNickResponse : MsgHead
	{
		public int result;

		public string nick;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			ba.write( nick );
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref result );
			// The string is read last, matching the order in which packData writes it.
			ba.read( ref nick );
		}
	}
}
