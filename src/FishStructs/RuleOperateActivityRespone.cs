/*
 * Pairs an activity id with a text string after the message header; the string follows the id in
 * both packData and getData, so the two methods must change together.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class RuleOperateActivityRespone : MsgHead
	{
	    public uint acti_id;
	    public string text;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)acti_id);
	        ba.write(text);
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        getHeader(ba);
	        ba.read(ref acti_id);
	        ba.read(ref text);
	    }
	}
}
