/*
 * Request whose constructor stamps protocol_id as HALL_SUBMIT_CUSTOM_PIC_REQUEST. Callers set type
 * and the string data; packData emits header, type, data and tail, while getData reads the same
 * fields in order.
 */
namespace FishStructs
{
	public class HallSubmitCustomPicRequest : MsgHead
	{
		public HallSubmitCustomPicRequest()
		{
			protocol_id = (uint)MsgType.HALL_SUBMIT_CUSTOM_PIC_REQUEST;
		}

		public uint type;

		public string data;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(type);
			ba.write(data);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref type);
			ba.read(ref data);
		}
	}
}
