/*
 * Asks for a user's level. Only uin follows the header, and the message type is set in the
 * constructor.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserLevelRequest : MsgHead
	{
		public protoUserLevelRequest()
		{
			// Assigns the protocol id up front so packHeader writes the right type.
			protocol_id = (uint)MsgType.USER_LEVEL_REQUEST;
		}

		public uint uin;

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
		}
	}
}
