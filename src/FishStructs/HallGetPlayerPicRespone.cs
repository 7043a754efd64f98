/*
 * Response carrying flag and a string data, written as header, flag, data and tail; getData reads
 * the header, flag and data and stops there.
 */
namespace FishStructs
{
	public class HallGetPlayerPicRespone : MsgHead
	{
		public uint flag;

		public string data;

		public HallGetPlayerPicRespone()
		{
		}

		/// <summary>
		/// Decodes the received bytes at construction. The byte[] parameter hides the string field
		/// data, which getData assigns.
		/// </summary>
		public HallGetPlayerPicRespone(byte[] data) : this()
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
