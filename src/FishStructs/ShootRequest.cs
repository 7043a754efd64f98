/*
 * Builds a shot request with a user id, an order number, signed x and y coordinates and an
 * is_robot flag; the constructor presets the protocol id, and the five fields sit between header
 * and tail in declaration order.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ShootRequest : MsgHead
	{
	    public ShootRequest()
	    {
	    	protocol_id = (uint)MsgType.SHOOTREQUEST;
	    }

	    public uint uin;
	    public uint order;
	    public int x;
	    public int y;
	    public int is_robot;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)uin);
	        ba.write((uint)order);
	        ba.write((int)x);
	        ba.write((int)y);
	        ba.write((int)is_robot);
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        getHeader(ba);
	        ba.read(ref uin);
	        ba.read(ref order);
	        ba.read(ref x);
	        ba.read(ref y);
	        ba.read(ref is_robot);
	    }
	}
}
