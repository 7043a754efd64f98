/*
 * Packs and unpacks a notice with an int status, a single-byte take_of and a string reserve1 after
 * the header. It can also be decoded directly from bytes.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserTotalOnlineNotify : MsgHead
	{
		public int status;

		public byte take_of;

		public string reserve1;

		public protoUserTotalOnlineNotify()
		{
		}

		public protoUserTotalOnlineNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( status );
			// take_of is a byte, so it takes the byte overload of write and read, not the wider
			// integer ones.
			ba.write( take_of );
			ba.write( reserve1 );
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref status );
			ba.read( ref take_of );
			ba.read( ref reserve1 );
		}
	}
}
