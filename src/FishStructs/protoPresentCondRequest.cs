/*
 * Requests present conditions for one type value. The constructor fixes protocol_id to
 * PRESENT_COND_REQUEST, and packData writes only the header, type and the tail.
 */
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentCondRequest:MsgHead
    {
	    public protoPresentCondRequest()
	    {
	    	protocol_id = (uint)MsgType.PRESENT_COND_REQUEST;
	    }

	    public uint type;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(type);
            packTail(ba);
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref type);
        }
    }
}
