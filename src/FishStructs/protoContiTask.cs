/*
 * Carries a task request (uin and type) and a reply through a ByteArray. The reply describes one
 * task's id, status, completion value, remaining time and task count. Each getData reads the
 * header and then the fields in the same order its packData writes them, so field order is the
 * wire format.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoContiTaskRequest : MsgHead
	{
		public uint uin;

		public uint type;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(type);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out type);
		}
	}

	public class protoContiTaskResponse : MsgHead
	{
		public uint taskId;

		public uint status;

		public string completeValue;

		public uint leftTime;

		public uint taskNum;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(taskId);
			ba.write(status);
			// completeValue is the only string in the reply; the other four fields are uint.
			ba.write(completeValue);
			ba.write(leftTime);
			ba.write(taskNum);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out taskId);
			ba.read(out status);
			ba.read(out completeValue);
			ba.read(out leftTime);
			ba.read(out taskNum);
		}
	}
}
