/*
 * Carries a signed result followed by three uint counters. packData and getData use the same field
 * order after the header, so a change to one must be matched in the other.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoReceiveJackpotResponse : MsgHead
	{
		/// <summary>
		/// Signed, unlike the counters; ba.write and ba.read pick their overload from this declared
		/// type.
		/// </summary>
		public int result;

		public uint todayGain;

		public uint todayReceived;

		public uint todayUnReceived;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(todayGain);
			ba.write(todayReceived);
			ba.write(todayUnReceived);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref todayGain);
			ba.read(ref todayReceived);
			ba.read(ref todayUnReceived);
		}
	}
}
