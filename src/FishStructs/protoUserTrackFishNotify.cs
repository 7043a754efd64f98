/*
 * Message carrying a uin and a fishInsId. The constructor stamps the USER_TRACK_FISH_NOTIFY
 * protocol id, and packData writes the header, both uints and then the tail. getData reads the
 * header and both uints back in that order, with no tail step.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserTrackFishNotify : MsgHead
	{
		public protoUserTrackFishNotify()
		{
			protocol_id = (uint)MsgType.USER_TRACK_FISH_NOTIFY;
		}

		public uint uin;
		public uint fishInsId;
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(fishInsId);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref fishInsId);
		}
	}
}
