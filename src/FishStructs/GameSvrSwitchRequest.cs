/*
 * Builds a request carrying source, a channel string and version, with the constructor presetting
 * protocol_id so callers need not set the message type themselves.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class GameSvrSwitchRequest : MsgHead
	{
		public GameSvrSwitchRequest()
		{
			// Set here so every new instance is tagged GAME_SWITCH_REQUEST.
			protocol_id = (uint)MsgType.GAME_SWITCH_REQUEST;
		}

		public uint source;

		public string channel;

		public uint version;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.source);
			ba.write(this.channel);
			ba.write(this.version);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.source);
			ba.read(ref this.channel);
			ba.read(ref this.version);
		}
	}
}
