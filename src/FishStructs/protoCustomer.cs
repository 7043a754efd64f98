/*
 * Packs and unpacks a customer request holding uin and channel, and a reply holding result,
 * customer and serviceTime. On write both classes send header, fields and tail; on read they take
 * header and fields, matching the write order field for field.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoCustomerRequest : MsgHead
	{
		public uint uin;
		public string channel;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(channel);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out channel);
		}
	}

	public class protoCustomerResponse : MsgHead
	{
		public uint result;
		public string customer;
		public string serviceTime;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(customer);
			ba.write(serviceTime);
			packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out result);
			ba.read(out customer);
			ba.read(out serviceTime);
		}
	}
}
