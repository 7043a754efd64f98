/*
 * Packs and unpacks a reply holding a result code and a list of limit records. On the wire the
 * header comes first, then result, then a uint record count, then each record's four fields in
 * fixed order, and packData ends with the tail.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserLimitRespone : MsgHead
	{
		public uint result;

		public List<USER_LIMIT_DATA> limit_list;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( result );
			// The count goes before the records so the reader knows how many four-field groups
			// follow.
			ba.write( ( uint )limit_list.Count );
			foreach( USER_LIMIT_DATA current in limit_list )
			{
				ba.write( current.limitId );
				ba.write( current.status );
				ba.write( current.reserve1 );
				ba.write( current.reserve2 );
			}
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref result );
			uint count = 0u;
			ba.read( ref count );
			// A null list is created first; an existing list is appended to, not cleared, so
			// reusing the object keeps older entries.
			if( limit_list == null )
			{
				limit_list = new List<USER_LIMIT_DATA>();
			}
			uint index = 0u;
			while( index < count )
			{
				USER_LIMIT_DATA limitData = new USER_LIMIT_DATA();
				ba.read( ref limitData.limitId );
				ba.read( ref limitData.status );
				ba.read( ref limitData.reserve1 );
				ba.read( ref limitData.reserve2 );
				limit_list.Add( limitData );
				index += 1u;
			}
		}
	}
}
