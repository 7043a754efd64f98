/*
 * Packs and unpacks a notice listing uin values, written as a uint count followed by that many
 * uints and, when packing, the tail.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserNewMailNotify : MsgHead
	{
		public List<uint> vecUin;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( ( uint )vecUin.Count );
			foreach( uint current in vecUin )
			{
				ba.write( current );
			}
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			uint count = 0u;
			ba.read( ref count );
			if( vecUin == null )
			{
				vecUin = new List<uint>();
			}
			uint index = 0u;
			// A count of 0 skips the loop, leaving an empty list (created if it was null).
			while( index < count )
			{
				uint current = 0u;
				ba.read( ref current );
				vecUin.Add( current );
				index += 1u;
			}
		}
	}
}
