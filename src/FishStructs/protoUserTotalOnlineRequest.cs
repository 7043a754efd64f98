using System.Runtime.CompilerServices;
using FishUtils;

namespace FishStructs
{
	/// <summary>
	/// Online time request carrying only uin.
	/// </summary>
	public class protoUserTotalOnlineRequest : MsgHead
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
