/*
 * Message classes that derive from MsgHead and convert their public fields to and from a ByteArray
 * stream. packData writes the header with packHeader, then the fields in a fixed order, then
 * packTail. getData reads the header with getHeader and then the same fields in the same order,
 * but reads no tail. A list goes on the wire as a uint count followed by that many elements, each
 * element's fields in declaration order. getData adds to lists that already exist rather than
 * clearing them, so decoding twice into one instance accumulates entries.
 */
using System.Collections.Generic;

namespace FishStructs
{
	/// <summary>
	/// Each room record carries its own nested list of limits, so the stream is a count of rooms
	/// where every room is followed by its own limit count and limit entries.
	/// </summary>
	public class protoFishingRoomlistResponse : MsgHead
	{
		public List<FishingRoomInfo> roomList = new List<FishingRoomInfo>();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// The count is written before the entries so the reader knows how many records to loop
			// over; the list size is cast to uint.
			uint num = (uint)roomList.Count;
			ba.write(num);
			foreach (FishingRoomInfo current in roomList)
			{
				ba.write(current.roomId);
				ba.write(current.roomName);
				// For example, two rooms with one and three limits produce: 2, room one id and
				// name, 1, five limit fields, room two id and name, 3, then fifteen limit values.
				uint value = (uint)current.limit.Count;
				ba.write(value);
				foreach (LimitData limit in current.limit)
				{
					// The five limit fields are written in this order, and getData reads them back
					// in exactly the same order; reordering either side shifts every later value.
					ba.write(limit.type);
					ba.write(limit.itemId);
					ba.write(limit.minNum);
					ba.write(limit.maxNum);
					ba.write(limit.consumeNum);
				}
			}
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			// The header is consumed first so that the reading position lands on the room count
			// written right after packHeader.
			getHeader(ba);
			uint num = 0u;
			ba.read(ref num);
			for (uint num2 = 0u; num2 < num; num2++)
			{
				// A fresh room object is created on each pass so that limits read for one room are
				// never attached to another.
				FishingRoomInfo fishingRoomInfo = new FishingRoomInfo();
				ba.read(ref fishingRoomInfo.roomId);
				ba.read(ref fishingRoomInfo.roomName);
				uint num4 = 0u;
				ba.read(ref num4);
				for (uint num3 = 0u; num3 < num4; num3++)
				{
					LimitData item = new LimitData();
					ba.read(ref item.type);
					ba.read(ref item.itemId);
					ba.read(ref item.minNum);
					ba.read(ref item.maxNum);
					ba.read(ref item.consumeNum);
					fishingRoomInfo.limit.Add(item);
				}
				// A room is added only after all of its limits have been read into it.
				roomList.Add(fishingRoomInfo);
			}
		}
	}

	public class protoFortuneCatInfoRequest : MsgHead
	{
		public uint uin;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}

	public class protoFortuneCatInfoResponse : MsgHead
	{
		public uint costType;

		public uint cost;

		public uint leftTimes;

		public uint rechargeId;

		public string url;

		public List<uint> vecRewardInfo = new List<uint>();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(costType);
			ba.write(cost);
			ba.write(leftTimes);
			ba.write(rechargeId);
			ba.write(url);
			// The reward list follows the url string, encoded as a count and then one uint per
			// reward.
			uint num = (uint)vecRewardInfo.Count;
			ba.write(num);
			foreach (uint current in vecRewardInfo)
			{
				ba.write(current);
			}
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref costType);
			ba.read(ref cost);
			ba.read(ref leftTimes);
			ba.read(ref rechargeId);
			ba.read(ref url);
			uint num = 0u;
			ba.read(ref num);
			// With a count of zero the loop body never runs and vecRewardInfo keeps whatever it
			// already held.
			for (uint num2 = 0u; num2 < num; num2++)
			{
				uint num3 = 0u;
				ba.read(ref num3);
				vecRewardInfo.Add(num3);
			}
		}
	}

	public class protoFunctionOpenNotify : MsgHead
	{
		public List<uint> vecId = new List<uint>();

		public protoFunctionOpenNotify()
		{
		}

		/// <summary>
		/// Wraps the raw bytes in a ByteArray and decodes them at once, so the object is filled in
		/// as soon as it is constructed; the bytes must begin with the header that getHeader
		/// expects.
		/// </summary>
		public protoFunctionOpenNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// The ids are sent as a count followed by one uint per id, the same layout that
			// getData reads back.
			uint num = (uint)vecId.Count;
			ba.write(num);
			foreach (uint current in vecId)
			{
				ba.write(current);
			}
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint num = 0u;
			ba.read(ref num);
			for (uint num2 = 0u; num2 < num; num2++)
			{
				uint num3 = 0u;
				ba.read(ref num3);
				vecId.Add(num3);
			}
		}
	}

	public class protoFunctionRequest : MsgHead
	{
		public protoFunctionRequest()
		{
			// Only this class and protoGetRedPointStatusRequest assign protocol_id in a
			// constructor; the other message classes in this file do not set it themselves.
			protocol_id = (uint)MsgType.FUNCTION_REQUEST;
		}

		public uint uin;

		public uint type;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// uin is written before type, and getData reads them back in that same order.
			ba.write(uin);
			ba.write(type);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref type);
		}
	}

	public class protoFunctionResponse : MsgHead
	{
		public List<FunctionInfo> vecFunction = new List<FunctionInfo>();

		public protoFunctionResponse()
		{
		}

		/// <summary>
		/// Like the byte array constructor of protoFunctionOpenNotify, this one decodes the data
		/// immediately through getData.
		/// </summary>
		public protoFunctionResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			uint num = (uint)vecFunction.Count;
			ba.write(num);
			foreach (FunctionInfo current in vecFunction)
			{
				// Each function entry is two fields, id then status; getData reads them back into
				// a new FunctionInfo in the same order.
				ba.write(current.id);
				ba.write(current.status);
			}
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint num = 0u;
			ba.read(ref num);
			for (uint num2 = 0u; num2 < num; num2++)
			{
				FunctionInfo item = new FunctionInfo();
				ba.read(ref item.id);
				ba.read(ref item.status);
				vecFunction.Add(item);
			}
		}
	}

	public class protoGetNewUserGiftRequest : MsgHead
	{
		public uint uin;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}

	public class protoGetNewUserGiftResponse : MsgHead
	{
		/// <summary>
		/// result is a signed int, unlike the uint fields elsewhere in this file, so the int
		/// overloads of write and read are used for it.
		/// </summary>
		public int result;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}

	public class protoGetNewUserGiftStatusRequest : MsgHead
	{
		public uint uin;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}

	public class protoGetNewUserGiftStatusResponse : MsgHead
	{
		public int result;

		public List<CurrencyData> giftInfo = new List<CurrencyData>();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// result comes before the gift list, so a reader has to take it first even when the
			// list is empty.
			ba.write(result);
			uint num = (uint)giftInfo.Count;
			ba.write(num);
			foreach (CurrencyData current in giftInfo)
			{
				// Each gift entry is three fields, type, itemId and num, and getData reads them in
				// that order.
				ba.write(current.type);
				ba.write(current.itemId);
				ba.write(current.num);
			}
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			uint num = 0u;
			ba.read(ref num);
			for (uint num2 = 0u; num2 < num; num2++)
			{
				// A new CurrencyData is created for every entry, so each gift item in giftInfo is
				// a separate object.
				CurrencyData item = new CurrencyData();
				ba.read(ref item.type);
				ba.read(ref item.itemId);
				ba.read(ref item.num);
				giftInfo.Add(item);
			}
		}
	}

	public class protoGetRedPointStatusRequest : MsgHead
	{
		public protoGetRedPointStatusRequest()
		{
			// The message id is taken from MsgType.GET_RED_POINT_STATUS_REQUEST when the object is
			// constructed; the body is just uin between the header and the tail.
			protocol_id = (uint)MsgType.GET_RED_POINT_STATUS_REQUEST;
		}

		public uint uin;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
}
