/*
 * Exchanges a point-level query keyed by uin and a reply of eight numeric fields about current and
 * next level points and times. packData writes header, fields and tail; getData reads the header
 * and then the fields in the identical order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoDictPointRequest : MsgHead
	{
		public uint uin;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
		}
	}

	public class protoDictPointResponse : MsgHead
	{
		/// <summary>
		/// result is an int while every other reply field is uint, so the int overloads of write
		/// and read are chosen for it. Changing its type changes the overload used in both methods.
		/// </summary>
		public int result;
		public uint curLevelPoint;
		public uint nextLevelPoint;
		public uint curLevelTimes;
		public uint nextLevelTimes;
		public uint curLevelTotalTimes;
		public uint nextLevelTotalTimes;
		public uint totalPresentedTimes;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(curLevelPoint);
			ba.write(nextLevelPoint);
			ba.write(curLevelTimes);
			ba.write(nextLevelTimes);
			ba.write(curLevelTotalTimes);
			ba.write(nextLevelTotalTimes);
			ba.write(totalPresentedTimes);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			// Reads follow the write order exactly. Swapping two lines here or in packData would
			// put values into the wrong fields without any type mismatch, since every field after
			// result is uint.
			getHeader(ba);
			ba.read(out result);
			ba.read(out curLevelPoint);
			ba.read(out nextLevelPoint);
			ba.read(out curLevelTimes);
			ba.read(out nextLevelTimes);
			ba.read(out curLevelTotalTimes);
			ba.read(out nextLevelTotalTimes);
			ba.read(out totalPresentedTimes);
		}
	}
}
