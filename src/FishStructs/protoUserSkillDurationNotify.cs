/*
 * Packs and unpacks a notice with four uint fields (uin, item_typeid, cd, duration) after the
 * header. It can also be built straight from a byte array.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserSkillDurationNotify : MsgHead
	{
		public uint uin;

		public uint item_typeid;

		public uint cd;

		public uint duration;

		public protoUserSkillDurationNotify()
		{
		}

		/// <summary>
		/// Wraps the bytes in a ByteArray and decodes them with getData, which reads the header
		/// first.
		/// </summary>
		public protoUserSkillDurationNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void packData( ByteArray ba )
		{
			packHeader( ba );
			ba.write( uin );
			ba.write( item_typeid );
			ba.write( cd );
			ba.write( duration );
			packTail( ba );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public override void getData( ByteArray ba )
		{
			getHeader( ba );
			ba.read( ref uin );
			ba.read( ref item_typeid );
			ba.read( ref cd );
			ba.read( ref duration );
		}
	}
}
