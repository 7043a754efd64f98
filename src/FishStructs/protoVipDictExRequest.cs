/*
 * Request carrying a uin and a sign string. packData writes the header, uin, sign and tail, and
 * getData reads the header, uin and sign in that same order.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoVipDictExRequest : MsgHead
	{
		public uint uin;
		public string sign;
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(sign);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref sign);
		}
	}
}
