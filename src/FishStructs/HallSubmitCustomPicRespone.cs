/*
 * Response with flag and a string data. It is either filled in and packed as header, flag, data
 * and tail, or decoded from raw bytes by the byte-array constructor through getData.
 */
namespace FishStructs
{
	public class HallSubmitCustomPicRespone : MsgHead
	{
		public uint flag;

		public string data;

		public HallSubmitCustomPicRespone()
		{
		}

		public HallSubmitCustomPicRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(flag);
			ba.write(data);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref flag);
			ba.read(ref data);
		}
	}
}
