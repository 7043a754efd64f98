/*
 * Carries SwitchData entries as a uint count followed by that many id and flag pairs after the
 * message header.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class GameSvrSwitchRespone : MsgHead
	{
		public List<SwitchData> data = new List<SwitchData>();

		public GameSvrSwitchRespone()
		{
		}

		public GameSvrSwitchRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			// An empty list writes just a zero count, and getData then adds nothing.
			uint count = (uint)this.data.Count;
			ba.write(count);
			foreach (SwitchData switchData in this.data)
			{
				ba.write(switchData.id);
				ba.write(switchData.flag);
			}
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			uint count = 0u;
			ba.read(ref count);
			for (uint i = 0u; i < count; i++)
			{
				SwitchData switchData = new SwitchData();
				ba.read(ref switchData.id);
				ba.read(ref switchData.flag);
				// Entries are appended, so decoding twice into one instance keeps the earlier
				// ones.
				this.data.Add(switchData);
			}
		}
	}
}
