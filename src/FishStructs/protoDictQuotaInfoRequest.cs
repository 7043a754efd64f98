/*
 * Encodes a quota-info request carrying uin and type, with protocol_id set to
 * DICT_QUOTA_INFO_REQUEST by the constructor. getData reads the two fields back in the order
 * packData writes them.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoDictQuotaInfoRequest : MsgHead
	{
		public protoDictQuotaInfoRequest()
		{
			protocol_id = (uint)MsgType.DICT_QUOTA_INFO_REQUEST;
		}

		public uint uin;
		public uint type;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(type);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out type);
		}
	}
}
