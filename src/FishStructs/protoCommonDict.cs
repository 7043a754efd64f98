/*
 * Encodes and decodes a common-dictionary request and its reply on a ByteArray. The request's
 * constructor sets protocol_id to HALL_COMMON_DICT_REQUEST, and the request sends uin, id and
 * sign. The reply returns a result, a sign and a uint-counted list of COMMON_INFO entries. Each
 * entry is written as id followed by param1 through param8. In both classes getData reads the
 * fields in exactly the order packData writes them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoCommonDictRequest : MsgHead
	{
		public protoCommonDictRequest()
		{
			protocol_id = (uint)MsgType.HALL_COMMON_DICT_REQUEST;
		}

		public uint uin;

		public uint id;

		/// <summary>
		/// Defaults to an empty string; the reply's sign field has no such default.
		/// </summary>
		public string sign = "";

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(this.uin);
			ba.write(this.id);
			ba.write(this.sign);
			this.packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(out this.uin);
			ba.read(out this.id);
			ba.read(out this.sign);
		}
	}

	public class protoCommonDictResponse : MsgHead
	{
		public uint result;

		public string sign;

		public List<COMMON_INFO> vecDictCommon = new List<COMMON_INFO>();

		
		public protoCommonDictResponse()
		{
		}

		/// <summary>
		/// Decodes a received buffer during construction by wrapping it in a ByteArray and calling
		/// getData, so the fields are filled as soon as the object exists.
		/// </summary>
		public protoCommonDictResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(this.result);
			ba.write(this.sign);
			// The count comes before the entries, and each entry has nine fields. A reply with
			// three entries carries the count followed by 27 field values.
			ba.write((uint)this.vecDictCommon.Count);
			
			List<COMMON_INFO>.Enumerator enumerator = this.vecDictCommon.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					COMMON_INFO current = enumerator.Current;
					ba.write(current.id);
					ba.write(current.param1);
					ba.write(current.param2);
					ba.write(current.param3);
					ba.write(current.param4);
					ba.write(current.param5);
					ba.write(current.param6);
					ba.write(current.param7);
					ba.write(current.param8);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			this.packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out this.result);
			ba.read(out this.sign);
			ba.read(out uint num);
			uint num2 = 0u;
			COMMON_INFO item;
			while (num2 < num)
			{
				num2 += 1;
				item = new COMMON_INFO();
				// These reads must mirror the nine writes in packData one for one; dropping or
				// reordering one shifts every later value and every following entry.
				ba.read(out item.id);
				ba.read(out item.param1);
				ba.read(out item.param2);
				ba.read(out item.param3);
				ba.read(out item.param4);
				ba.read(out item.param5);
				ba.read(out item.param6);
				ba.read(out item.param7);
				ba.read(out item.param8);
				vecDictCommon.Add(item);
			}
		}
	}
}
