/*
 * Encodes and decodes a scene message holding a scene id, a use time and a list of fish records,
 * of which only the fish id goes on the wire. The count precedes the ids so the reader knows where
 * the list ends, and the byte[] constructor decodes the buffer immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class SceneRespone : MsgHead
	{
	    public uint sceneid;
	    public uint usetime;
	    public List<FishData> fishdata = new List<FishData>();
	    public SceneRespone()
	    {
	    }

	    public SceneRespone(byte[] data) : this()
	    {
	        getData(new ByteArray(data));
	    }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)sceneid);
	        ba.write((uint)usetime);
	        ba.write((uint)fishdata.Count);
	        foreach(FishData val in fishdata)
		    {
	            ba.write(val.fishid);
			}
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        uint i = 0;
	        uint msgIdx = 0;
		    FishData msgData = new FishData();
	        getHeader(ba);
	        ba.read(ref sceneid);
	        ba.read(ref usetime);
	        ba.read(ref i);
	        // A count of zero reads nothing; a count of 4 appends four FishData entries to
	        // whatever fishdata already holds.
	        while(true) {
	            if(msgIdx >= i) break;
		        msgData = new FishData();
		        ba.read(ref msgData.fishid);
			    fishdata.Add(msgData);
		        ++msgIdx;
		    }
	    }
	}
}
