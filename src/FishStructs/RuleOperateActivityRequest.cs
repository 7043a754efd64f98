/*
 * Carries a user id and an activity id after the message header; getData reads them back in the
 * same order that packData writes them.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class RuleOperateActivityRequest : MsgHead
	{
	    public uint uin;
	    public uint acti_id;
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)uin);
	        ba.write((uint)acti_id);
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        getHeader(ba);
	        ba.read(ref uin);
	        ba.read(ref acti_id);
	    }
	}
}
