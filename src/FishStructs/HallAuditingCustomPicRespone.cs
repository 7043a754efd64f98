/*
 * Single-field response: packData writes header, flag and tail, and getData reads the header and
 * then flag. The byte-array constructor runs the empty constructor first, then decodes the buffer
 * through getData.
 */
namespace FishStructs
{
	public class HallAuditingCustomPicRespone : MsgHead
	{
		public uint flag;

		public HallAuditingCustomPicRespone()
		{
		}

		public HallAuditingCustomPicRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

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
