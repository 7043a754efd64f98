/*
 * Holds a scene id, a use time and a state value, written as three unsigned integers after the
 * header and read back in the same order; the byte[] constructor decodes the buffer straight away.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class SceneStateRespone : MsgHead
	{
	    public uint sceneid;
	    public uint usetime;
	    public uint state;
	    public SceneStateRespone()
	    {
	    }

	    public SceneStateRespone(byte[] data) : this()
	    {
	        getData(new ByteArray(data));
	    }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)sceneid);
	        ba.write((uint)usetime);
	        ba.write((uint)state);
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        getHeader(ba);
	        ba.read(ref sceneid);
	        ba.read(ref usetime);
	        ba.read(ref state);
	    }
	}
}
