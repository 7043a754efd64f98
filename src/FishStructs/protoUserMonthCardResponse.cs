/*
 * Packs and unpacks a month-card reply: leftDay and isReceive as ints, then a uint count and that
 * many type/num pairs. packData writes the pairs in list order and then the tail, and getData
 * reads them back in the same order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserMonthCardResponse : MsgHead
	{
		public int leftDay;

		public int isReceive;

		public List<MonthCardRewardInfo> infoList;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( leftDay );
			ba.write( isReceive );
			ba.write( ( uint )infoList.Count );
			foreach( MonthCardRewardInfo current in infoList )
			{
				ba.write( current.type );
				ba.write( current.num );
			}
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref leftDay );
			ba.read( ref isReceive );
			uint count = 0u;
			ba.read( ref count );
			// The list is only created when null, so entries read here are added after any already
			// present.
			if( infoList == null )
			{
				infoList = new List<MonthCardRewardInfo>();
			}
			uint index = 0u;
			// For example, a count of 3 reads six values (type, num three times) and adds three
			// entries.
			while( index < count )
			{
				MonthCardRewardInfo monthCardRewardInfo = new MonthCardRewardInfo();
				ba.read( ref monthCardRewardInfo.type );
				ba.read( ref monthCardRewardInfo.num );
				infoList.Add( monthCardRewardInfo );
				index += 1u;
			}
		}
	}
}
