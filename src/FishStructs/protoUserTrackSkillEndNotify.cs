/*
 * Message holding a single uin. packData writes the header, uin and tail, and getData reads the
 * header then the uin. The byte[] constructor decodes a buffer straight into the fields, and no
 * constructor sets protocol_id.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserTrackSkillEndNotify : MsgHead
	{
		public uint uin;
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
		public protoUserTrackSkillEndNotify()
		{
		}

		public protoUserTrackSkillEndNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
