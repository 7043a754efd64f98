/*
 * Request under VERIFY_CODE_REQUEST_V2 carrying the strings msisdn and channel and the uints
 * source and type. packData writes them between the header and the tail in that order, and getData
 * reads them back in the same order.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoVerifyCodeRequestV2 : MsgHead
	{
		public protoVerifyCodeRequestV2()
		{
			protocol_id = (uint)MsgType.VERIFY_CODE_REQUEST_V2;
		}

		/// <summary>
		/// The strings go on the wire before the uints, so reordering these fields in only one
		/// method breaks decoding.
		/// </summary>
		public string msisdn;
		public string channel;
		public uint source;
		public uint type;
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(msisdn);
			ba.write(channel);
			ba.write(source);
			ba.write(type);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref msisdn);
			ba.read(ref channel);
			ba.read(ref source);
			ba.read(ref type);
		}
	}
}
