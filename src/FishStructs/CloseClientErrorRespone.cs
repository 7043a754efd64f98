/*
 * Carries one int error code, built either empty or decoded from raw bytes.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class CloseClientErrorRespone : MsgHead
	{
		public CloseClientErrorRespone()
		{
		}

		/// <summary>
		/// Wraps the bytes in a ByteArray and runs getData, so error_code is set when the
		/// constructor returns.
		/// </summary>
		public CloseClientErrorRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(error_code);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref error_code);
		}

		public int error_code;
	}
}
