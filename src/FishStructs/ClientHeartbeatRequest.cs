/*
 * Sends a heartbeat holding a long time value and two int fields after the base-class header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ClientHeartbeatRequest : MsgHead
	{
		public ClientHeartbeatRequest()
		{
			// protocol_id is set at construction, so a heartbeat only needs its time and fields
			// filled before packing.
			protocol_id = (uint)MsgType.CLIENT_HEARTBEAT_REQUEST;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(time);
			ba.write(field1);
			ba.write(field2);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref time);
			ba.read(ref field1);
			ba.read(ref field2);
		}

		public long time;

		public int field1;

		public int field2;
	}
}
