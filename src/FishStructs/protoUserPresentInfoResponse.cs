/*
 * Packs and unpacks a reply of eight uint counters and limits after the header. The fields are
 * written in one fixed order and read back in that same order, so adding or moving a field means
 * changing both methods together.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserPresentInfoResponse : MsgHead
	{
		public uint leftTotalTimes;

		public uint leftTodayTimes;

		public uint presentDailyMaxTimes;

		public uint presentSingleMaxPoint;

		public uint curLevelMaxPoint;

		public uint costPoint;

		public uint leftPresentPriceToday;

		public uint leftPointToday;

		public protoUserPresentInfoResponse()
		{
		}

		/// <summary>
		/// Builds the object straight from received bytes by wrapping them in a ByteArray and
		/// running getData, which reads the header and then the eight fields.
		/// </summary>
		public protoUserPresentInfoResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( leftTotalTimes );
			ba.write( leftTodayTimes );
			ba.write( presentDailyMaxTimes );
			ba.write( presentSingleMaxPoint );
			ba.write( curLevelMaxPoint );
			ba.write( costPoint );
			ba.write( leftPresentPriceToday );
			ba.write( leftPointToday );
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			// The read order must mirror the write order in packData exactly, or every following
			// field gets the wrong value.
			ba.read( ref leftTotalTimes );
			ba.read( ref leftTodayTimes );
			ba.read( ref presentDailyMaxTimes );
			ba.read( ref presentSingleMaxPoint );
			ba.read( ref curLevelMaxPoint );
			ba.read( ref costPoint );
			ba.read( ref leftPresentPriceToday );
			ba.read( ref leftPointToday );
		}
	}
}
