/*
 * Holds two request messages that each write their fields between the shared header and tail and
 * read them back after the header in the same order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class FastIntoRoomRequest : MsgHead
	{
		public FastIntoRoomRequest()
		{
			// Presetting protocol_id tags each new instance as FAST_INTO_ROOM_REQUEST without any
			// action by the caller.
			protocol_id = (uint)MsgType.FAST_INTO_ROOM_REQUEST;
		}

		public uint uin;

		public uint game_typeid;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.game_typeid);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.game_typeid);
		}
	}

	public class FindPasswdVerifyCodeNewRequest : MsgHead
	{
		public string msisdn;

		public string channel;

		public uint source;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			// Two strings are written before the uint source, so getData must read msisdn and
			// channel first to land on source.
			ba.write(this.msisdn);
			ba.write(this.channel);
			ba.write(this.source);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.msisdn);
			ba.read(ref this.channel);
			ba.read(ref this.source);
		}
	}
}
