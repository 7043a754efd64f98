/*
 * Requests user-group data. packData writes the header, three uints, two strings, an int, a uint
 * and a string, then the tail. getData reads them back in the identical order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserGroupRequest : MsgHead
	{
		public uint uin;
		public uint version;
		public uint source;
		public string channel;
		public string deviceId;
		public int isSimulator;
		public uint reverse1;
		public string reverse2;

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(version);
			ba.write(source);
			// Strings go through ByteArray's string overload. The reader must use the same
			// overload at the same position, or every later field shifts.
			ba.write(channel);
			ba.write(deviceId);
			ba.write(isSimulator);
			ba.write(reverse1);
			ba.write(reverse2);
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out version);
			ba.read(out source);
			// Reads must stay in lockstep with packData; reordering here misaligns channel,
			// deviceId and everything after them.
			ba.read(out channel);
			ba.read(out deviceId);
			ba.read(out isSimulator);
			ba.read(out reverse1);
			ba.read(out reverse2);
		}
	}
}
