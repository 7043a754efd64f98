/*
 * Encodes and decodes a list of mail records of nine fields each, preceded by their count.
 * packData and getData walk the fields in the same order, so adding a field to MailInfo needs a
 * matching write and read at the same position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class SendMailRespone : MsgHead
	{
	    public List<MailInfo> mail_list = new List<MailInfo>();
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void packData(ByteArray ba)
	    {
	        packHeader(ba);
	        ba.write((uint)mail_list.Count);
	        foreach(MailInfo val in mail_list)
	        {
		        ba.write(val.mail_id);
	            ba.write(val.sender_id);
		        ba.write(val.recv_id);
		        ba.write(val.sender_name);
		        ba.write(val.title);
		        ba.write(val.content);
		        ba.write(val.mail_type);
		        ba.write(val.is_read);
		        ba.write(val.send_time);
			}
	        packTail(ba);
	    }
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public override void getData(ByteArray ba)
	    {
	        uint i = 0;
	        uint j = 0;
		    MailInfo val = new MailInfo();
	        getHeader(ba);
	        ba.read(ref i);
	        // j counts the records read against the count i; a zero count adds nothing, and
	        // decoded mails are appended to mail_list rather than replacing it.
	        while(true) {
	            if(j >= i) break;
		        val = new MailInfo();
		        ba.read(ref val.mail_id);
		        ba.read(ref val.sender_id);
		        ba.read(ref val.recv_id);
		        ba.read(ref val.sender_name);
		        ba.read(ref val.title);
		        ba.read(ref val.content);
		        ba.read(ref val.mail_type);
		        ba.read(ref val.is_read);
		        ba.read(ref val.send_time);
			    mail_list.Add(val);
		        ++j;
		    }
	    }
	}
}
