/*
 * Uses the same two-uint layout as the track-fish notify, but neither constructor sets
 * protocol_id.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserTrackFishNotifySync : MsgHead
	{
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
		public protoUserTrackFishNotifySync()
		{
		}

		/// <summary>
		/// Wraps the buffer in a ByteArray and decodes it through getData, so the header, uin and
		/// fishInsId are filled as soon as the object is built.
		/// </summary>
		public protoUserTrackFishNotifySync(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
