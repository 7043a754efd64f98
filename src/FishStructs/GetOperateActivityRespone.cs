/*
 * Response message carrying result, acti_id and data_id. packData writes the header, the three
 * values and the tail, and getData reads the header and then the same three values in the same
 * order.
 */
namespace FishStructs
{
	public class GetOperateActivityRespone : MsgHead
	{
		public uint result;

		public uint acti_id;

		public uint data_id;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(acti_id);
			ba.write(data_id);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref acti_id);
			ba.read(ref data_id);
		}
	}
}
