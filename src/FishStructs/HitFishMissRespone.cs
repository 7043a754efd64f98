/*
 * One-field response: packData writes header, flag and tail, and getData reads the header and
 * flag. No protocol_id is set here, and there is no byte-array constructor.
 */
namespace FishStructs
{
	public class HitFishMissRespone : MsgHead
	{
		public uint flag;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(flag);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref flag);
		}
	}
}
