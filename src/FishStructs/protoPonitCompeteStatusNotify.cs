/*
 * Encodes and decodes a compete status notification. The layout is four uint fields, then a
 * count-prefixed list of room ids, then scheduleId. packData and getData walk that same order, and
 * getData appends each decoded id to enterRoomIds, so the list must already exist before decoding.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace FishStructs
{
    public class protoPonitCompeteStatusNotify:MsgHead
    {
	public uint status;	public uint time;	public uint svrTime;	public uint roomId;	public List<uint> enterRoomIds;	public uint scheduleId;
	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(status);
            ba.write(time);
            ba.write(svrTime);
            ba.write(roomId);
            // The length prefix tells the reader how many ids follow; for example, ids {5, 7} are
            // written as 2, 5, 7 and then scheduleId.
            uint count = (uint)enterRoomIds.Count;
            ba.write(count);
            foreach (uint enterRoomId in enterRoomIds)
            {
                ba.write(enterRoomId);
            }
            ba.write(scheduleId);
            packTail(ba);
        }

	[MethodImpl(MethodImplOptions.NoInlining)]
	 public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref status);
            ba.read(ref time);
            ba.read(ref svrTime);
            ba.read(ref roomId);
            uint count = 0u;
            ba.read(ref count);
            // Reading exactly count ids keeps scheduleId aligned right after the list.
            for (uint i = 0u; i < count; i++)
            {
                uint enterRoomId = 0u;
                ba.read(ref enterRoomId);
                enterRoomIds.Add(enterRoomId);
            }
            ba.read(ref scheduleId);
        }
    }
}
