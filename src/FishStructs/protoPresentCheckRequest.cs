/*
 * Builds a present check request. The constructor stamps protocol_id with PRESENT_CHECK_REQUEST.
 * packData writes uin, type and a count-prefixed list of id/num pairs between the header and the
 * tail, and getData reads the same layout back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPresentCheckRequest:MsgHead
    {
	public protoPresentCheckRequest()
	{
		protocol_id = (uint)MsgType.PRESENT_CHECK_REQUEST;
	}

	public uint uin;	public uint type;	public List<PresentInfo> vecPresent = new List<PresentInfo>();
	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(type);
            // Each entry takes two writes, so two presents go out as count 2 followed by id, num,
            // id, num.
            uint count = (uint)vecPresent.Count;
            ba.write(count);
            foreach (PresentInfo present in vecPresent)
            {
                ba.write(present.id);
                ba.write(present.num);
            }
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref type);
            uint count = 0u;
            ba.read(ref count);
            for (uint i = 0u; i < count; i++)
            {
                PresentInfo present = new PresentInfo();
                ba.read(ref present.id);
                ba.read(ref present.num);
                // Decoded entries are appended to the existing list, so decoding into a reused
                // instance keeps its earlier entries.
                vecPresent.Add(present);
            }
        }
    }
}
