/*
 * Uses the same uin and type layout as the plain record request, but its constructor stamps
 * protocol_id with PRESENT_RECORD_REQUEST_V1, which is the only thing here that tells the two
 * apart.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentRecordRequestV1:MsgHead
    {
	public protoPresentRecordRequestV1()
	{
		protocol_id = (uint)MsgType.PRESENT_RECORD_REQUEST_V1;
	}

	public uint uin;	public uint type;
	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(type);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref type);
        }
    }
}
