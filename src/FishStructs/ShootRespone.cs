/*
 * Mirrors the shot request fields but ends with is_compute instead of is_robot; x and y stay
 * signed integers, and the byte[] constructor decodes a received buffer immediately.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ShootRespone : MsgHead
	{
	    public uint uin;
	    public uint order;
	    public int x;
	    public int y;
	    public int is_compute;
	    public ShootRespone()
	    {
	    }

	    public ShootRespone(byte[] data) : this()
	    {
	        getData(new ByteArray(data));
	    }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)uin);
	        ba.write((uint)order);
	        ba.write((int)x);
	        ba.write((int)y);
	        ba.write((int)is_compute);
	        packTail(ba);
	    }
	    /// <summary>
	    /// Reads in the same order that packData writes; reordering either side shifts every later
	    /// field.
	    /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        getHeader(ba);
	        ba.read(ref uin);
	        ba.read(ref order);
	        ba.read(ref x);
	        ba.read(ref y);
	        ba.read(ref is_compute);
	    }
	}
}
