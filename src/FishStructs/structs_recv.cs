/*
 * Defines fixed-layout messages that each encode and decode themselves through a ByteArray. In
 * every class, packData writes the header, then each field in declaration order, then the tail.
 * getData reads the header, then the same fields in the same order, and does not read a tail. A
 * field's position in packData must therefore match its position in getData, or every later field
 * is read out of step. Only QueryDiscountGiftExRespone carries variable-length data, written as
 * two count-prefixed lists of DiscountGift.
 */
namespace FishStructs
{
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds four unsigned values sent between the header and the tail. No constructor shown here
	/// sets protocol_id.
	/// </summary>
	public class OutCompetRespone : MsgHead
	{
		public uint score;
		public uint ranking;
		public uint lefttime;
		public uint cost;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OutCompetRespone()
		{
			
		}
		
		/// <summary>
		/// Writes score, ranking, lefttime and cost in that order between the header and the tail;
		/// getData below reads them back in the same sequence.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(score);
			ba.write(ranking);
			ba.write(lefttime);
			ba.write(cost);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref score);
			ba.read(ref ranking);
			ba.read(ref lefttime);
			ba.read(ref cost);
		}
	}
	
	public class OutGameRequest : MsgHead
	{
		/// <summary>
		/// This is the only constructor in the file that assigns protocol_id, so an instance is
		/// already tagged with its message type before packData runs.
		/// </summary>
		public OutGameRequest()
		{
			protocol_id = (uint)MsgType.OUTGAMEREQUEST;
		}

		public uint uin;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
	
	public class OutGameRespone : MsgHead
	{
		public uint uin;
		
		public OutGameRespone()
		{
		}

		/// <summary>
		/// Decodes the given buffer at construction, so the fields are filled as soon as the
		/// constructor returns.
		/// </summary>
		public OutGameRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
	
	public class PlayerInfoChangeRespone : MsgHead
	{
		public uint uin;
		/// <summary>
		/// flag is a short and the other fields are uint, so a different write/read overload is
		/// chosen for it. Changing a field's type can change the wire layout.
		/// </summary>
		public short flag;
		public uint score;
		public uint bullet;
		public uint gunid;
		
		public PlayerInfoChangeRespone()
		{
		}

		/// <summary>
		/// Same decode-on-construct pattern as OutGameRespone.
		/// </summary>
		public PlayerInfoChangeRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(flag);
			ba.write(score);
			ba.write(bullet);
			ba.write(gunid);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref flag);
			ba.read(ref score);
			ba.read(ref bullet);
			ba.read(ref gunid);
		}
	}
	
	public class PlayerJoinRespone : MsgHead
	{
		public uint uin;
		/// <summary>
		/// name is a string sitting between uint fields; every field after it is read only after
		/// ByteArray finishes reading the string.
		/// </summary>
		public string name;
		public uint seatid;
		public uint bullet;
		/// <summary>
		/// gunid is a short here but a uint in PlayerInfoChangeRespone, so the two messages encode
		/// it differently.
		/// </summary>
		public short gunid;
		public uint score;
		
		public PlayerJoinRespone()
		{
		}

		public PlayerJoinRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		/// <summary>
		/// The order uin, name, seatid, bullet, gunid, score must stay identical to getData below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(name);
			ba.write(seatid);
			ba.write(bullet);
			ba.write(gunid);
			ba.write(score);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref name);
			ba.read(ref seatid);
			ba.read(ref bullet);
			ba.read(ref gunid);
			ba.read(ref score);
		}
	}
	
	public class Query3rdItemReq : MsgHead
	{
		public uint uin;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
	
	public class Query3rdItemResp : MsgHead
	{
		/// <summary>
		/// The item list travels as a single string; this class does no splitting or parsing of it.
		/// </summary>
		public string itemList;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(itemList);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref itemList);
		}
	}
	
	public class Query3rdWealthRequest : MsgHead
	{
		public uint uin;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
	
	public class Query3rdWealthRespone : MsgHead
	{
		public long coin;
		public long ticket;
		public long money;
		/// <summary>
		/// result is an int and is written after the three long values, so it is the last field
		/// before the tail.
		/// </summary>
		public int result;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(coin);
			ba.write(ticket);
			ba.write(money);
			ba.write(result);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref coin);
			ba.read(ref ticket);
			ba.read(ref money);
			ba.read(ref result);
		}
	}
	
	public class QueryDiscountGiftExRequest : MsgHead
	{
		public uint uin;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
	
	public class QueryDiscountGiftExRespone : MsgHead
	{
		/// <summary>
		/// Both lists are created with the object. getData appends to them without clearing, so
		/// decoding twice into one instance accumulates items.
		/// </summary>
		public List<DiscountGift> gift_list = new List<DiscountGift>();
		public List<DiscountGift> gift_next = new List<DiscountGift>();
		public byte activity;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// Each list is prefixed with its element count, taken from the int Count and cast to
			// uint. For example, two gifts in gift_list and none in gift_next produce: 2, then two
			// groups of six fields, then 0, then activity.
			uint gift_listcount = (uint)gift_list.Count;
			ba.write(gift_listcount);
			// Each DiscountGift is flattened as recharge_id, price, num, reward, addreward, pos;
			// getData rebuilds items using that same order.
			foreach (DiscountGift item in gift_list)
			{
				ba.write(item.recharge_id);
				ba.write(item.price);
				ba.write(item.num);
				ba.write(item.reward);
				ba.write(item.addreward);
				ba.write(item.pos);
			}
			uint gift_nextcount = (uint)gift_next.Count;
			ba.write(gift_nextcount);
			foreach (DiscountGift item in gift_next)
			{
				ba.write(item.recharge_id);
				ba.write(item.price);
				ba.write(item.num);
				ba.write(item.reward);
				ba.write(item.addreward);
				ba.write(item.pos);
			}
			// activity follows both lists, so it can only be located after both counts and all
			// their items are consumed.
			ba.write(activity);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// The count read here drives the loop. A count of zero leaves the list unchanged, and
			// the next read is gift_next's count.
			uint gift_listlen = 0;
			ba.read(ref gift_listlen);
			for (uint i = 0; i < gift_listlen; i++)
			{
				// A new DiscountGift is created for each entry, and its fields are filled in place
				// through ref.
				DiscountGift gift_list_item = new DiscountGift();
				ba.read(ref gift_list_item.recharge_id);
				ba.read(ref gift_list_item.price);
				ba.read(ref gift_list_item.num);
				ba.read(ref gift_list_item.reward);
				ba.read(ref gift_list_item.addreward);
				ba.read(ref gift_list_item.pos);
				gift_list.Add(gift_list_item);
			}
			uint gift_nextlen = 0;
			ba.read(ref gift_nextlen);
			for (uint i = 0; i < gift_nextlen; i++)
			{
				DiscountGift gift_next_item = new DiscountGift();
				ba.read(ref gift_next_item.recharge_id);
				ba.read(ref gift_next_item.price);
				ba.read(ref gift_next_item.num);
				ba.read(ref gift_next_item.reward);
				ba.read(ref gift_next_item.addreward);
				ba.read(ref gift_next_item.pos);
				gift_next.Add(gift_next_item);
			}
			// activity is read last, matching its position in packData.
			ba.read(ref activity);
		}
	}
	
	public class QueryDiscountGiftRequest : MsgHead
	{
		public uint uin;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
}
