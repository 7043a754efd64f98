/*
 * Response holding flag and a string data, serialized as header, flag, data and tail. It can be
 * built empty and filled in, or decoded straight from a received byte array.
 */
namespace FishStructs
{
	public class GetPlayerPicRespone : MsgHead
	{
		public uint flag;

		public string data;

		public GetPlayerPicRespone()
		{
		}

		/// <summary>
		/// The byte[] parameter hides the string field data only inside this constructor; getData
		/// fills the field from the wrapped bytes.
		/// </summary>
		public GetPlayerPicRespone(byte[] data) : this()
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
