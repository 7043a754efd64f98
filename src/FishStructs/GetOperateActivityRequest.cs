/*
 * Request message with three unsigned integers, uin, acti_id and data_id. packData writes the
 * header, the three values in that order, then the tail; getData reads the header and the same
 * three values back.
 */
namespace FishStructs
{
	public class GetOperateActivityRequest : MsgHead
	{
		public uint uin;

		public uint acti_id;

		public uint data_id;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(acti_id);
			ba.write(data_id);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			// Read order must match the write order in packData. Reading stops after data_id, so
			// no tail is consumed here.
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref acti_id);
			ba.read(ref data_id);
		}
	}
}
