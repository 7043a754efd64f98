/*
 * Carries a single uint ip value after the base-class header and can be decoded straight from a
 * byte array.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ClientIpRespone : MsgHead
	{
		public ClientIpRespone()
		{
		}

		/// <summary>
		/// Chains to the empty constructor, then decodes the given bytes into ip.
		/// </summary>
		public ClientIpRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(ip);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref ip);
		}

		public uint ip;
	}
}
