/*
 * Request carrying one uin under the USER_WEARED_ITEMS_REQUEST protocol id set in the constructor.
 * packData frames the uin between packHeader and packTail, and getData reads the header then the
 * uin.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserWearedItemsRequest : MsgHead
	{
		public protoUserWearedItemsRequest()
		{
			protocol_id = (uint)MsgType.USER_WEARED_ITEMS_REQUEST;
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
			ba.read(ref uin);
		}
	}
}
