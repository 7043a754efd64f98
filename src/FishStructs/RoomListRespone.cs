/*
 * Encodes and decodes a room list message: a header, an area type id, a record count, then that
 * many room records of seventeen fields each, and a tail when packing. Each read in getData
 * consumes exactly what the matching write in packData produced, so both methods must list the
 * record fields in the same order. The byte[] constructor decodes at once, so the object is filled
 * when it is created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class RoomListRespone : MsgHead
	{
	    public uint area_typeid;
	    public List<RoomListData> room_data = new List<RoomListData>();
	    public RoomListRespone()
	    {
	    }

	    public RoomListRespone(byte[] data) : this()
	    {
	        getData(new ByteArray(data));
	    }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)area_typeid);
	        // The count goes before the records so that getData knows how many to read; an empty
	        // list writes only a zero here.
	        ba.write((uint)room_data.Count);
	        foreach(RoomListData val in room_data)
	        {
		        ba.write(val.room_id);
		        ba.write(val.room_name);
		        ba.write(val.room_flag);
		        ba.write(val.online_numbers);
	            ba.write(val.mincoin);
		        ba.write(val.gunlist);
		        ba.write(val.chage_count);
		        ba.write(val.maxchage_count);
		        ba.write(val.openflag);
		        ba.write(val.lefttime);
		        ba.write(val.endtime);
		        ba.write(val.nexttime);
		        ba.write(val.staytime);
		        ba.write(val.cur_cost);
		        ba.write(val.cur_score);
		        ba.write(val.user_score);
		        ba.write(val.user_ranking);
			}
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        uint i = 0;
	        uint msgIdx = 0;
		    RoomListData msgData = new RoomListData();
	        getHeader(ba);
	        ba.read(ref area_typeid);
	        ba.read(ref i);
	        // The loop reads exactly the count read above: a count of zero leaves room_data
	        // untouched, and a count of 3 reads three records. Records are appended, so a second
	        // call on the same object adds to the entries already there.
	        while(true) {
	            if(msgIdx >= i) break;
		        msgData = new RoomListData();
		        ba.read(ref msgData.room_id);
		        ba.read(ref msgData.room_name);
		        ba.read(ref msgData.room_flag);
		        ba.read(ref msgData.online_numbers);
		        ba.read(ref msgData.mincoin);
		        ba.read(ref msgData.gunlist);
		        ba.read(ref msgData.chage_count);
		        ba.read(ref msgData.maxchage_count);
		        ba.read(ref msgData.openflag);
		        ba.read(ref msgData.lefttime);
		        ba.read(ref msgData.endtime);
		        ba.read(ref msgData.nexttime);
		        ba.read(ref msgData.staytime);
		        ba.read(ref msgData.cur_cost);
		        ba.read(ref msgData.cur_score);
		        ba.read(ref msgData.user_score);
		        ba.read(ref msgData.user_ranking);
			    room_data.Add(msgData);
		        ++msgIdx;
		    }
	    }
	}
}
