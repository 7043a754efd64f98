/*
 * Moves a coin-exchange-record query and its reply to and from a ByteArray. In each class,
 * packData writes the header, then the fields, then a tail, and getData reads the header and then
 * the same fields in the same order. The two methods must therefore change together. The reply
 * carries a list sent as a uint count followed by each record's time, direct and num.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoCoinExchangeRecordReq : MsgHead
	{
		public uint uin;
		public uint index;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(this.uin);
			ba.write(this.index);
			this.packTail(ba);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(out this.uin);
			ba.read(out this.index);
		}
	}

	public class protoCoinExchangeRecordResp : MsgHead
	{
		public List<CoinExchangeRecord> vecCoinExchangeRecord = new List<CoinExchangeRecord>();

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// The count goes first so getData knows how many records follow. For two records the
			// body is 2, then time, direct, num twice.
			ba.write((uint)this.vecCoinExchangeRecord.Count);
			List<CoinExchangeRecord>.Enumerator enumerator = this.vecCoinExchangeRecord.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					CoinExchangeRecord current = enumerator.Current;
					ba.write(current.time);
					ba.write(current.direct);
					ba.write(current.num);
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
			ba.read(out uint num);
			uint num2 = 0u;
			CoinExchangeRecord item;
			while (num2 < num)
			{
				num2 += 1;
				item = new CoinExchangeRecord();
				ba.read(out item.time);
				ba.read(out item.direct);
				ba.read(out item.num);
				// Items are appended, so decoding into an instance whose list already holds
				// entries keeps those earlier entries.
				vecCoinExchangeRecord.Add(item);
			}
		}
	}
}
