/*
 * Response holding a signed int result and a uint type, written after the header and before the
 * tail. The byte[] constructor decodes a buffer into these fields through getData, and no
 * constructor sets protocol_id.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoVerifyCodeResponseV2 : MsgHead
	{
		public int result;
		public uint type;
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(type);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref type);
		}
		public protoVerifyCodeResponseV2()
		{
		}

		public protoVerifyCodeResponseV2(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
