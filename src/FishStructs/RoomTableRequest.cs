/*
 * Carries a user id and a room id as a table request; the constructor presets the protocol id, and
 * both fields are written and read in the same order between header and tail.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class RoomTableRequest : MsgHead
	{
	    public RoomTableRequest()
	    {
	    	protocol_id = (uint)MsgType.ROOM_TABLE_REQUEST;
	    }

	    public uint uin;
	    public uint roomId;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)uin);
	        ba.write((uint)roomId);
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        getHeader(ba);
	        ba.read(ref uin);
	        ba.read(ref roomId);
	    }
	}
}
