/*
 * Defines network messages for drift bottles, encryption key notices, recharge exchanges, forced
 * item drops and match info and results, each derived from MsgHead. packData writes the header
 * with packHeader, then the body fields in a fixed order, then calls packTail; getData calls
 * getHeader and reads the same fields back in the same order, with no tail read. Lists go on the
 * wire as a UInt32 count followed by each element's fields. Several response and notify classes
 * take a byte[] constructor that wraps the bytes in a ByteArray and decodes them at once.
 */
using System;
using System.Collections.Generic;
namespace FishStructs
{

	/// <summary>
	/// The body is a single Int32 result code placed after the header.
	/// </summary>
	public class protoDriftBottleQueryResponse : MsgHead 
	{
		public Int32 result;

		public protoDriftBottleQueryResponse()
		{
		}

		/// <summary>
		/// The data must begin with the header that getHeader expects, because decoding starts as
		/// soon as the object is built.
		/// </summary>
		public protoDriftBottleQueryResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		/// <summary>
		/// The body sits between packHeader and packTail, so the field order here has to match the
		/// read order in getData.
		/// </summary>
		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(result);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out result);
		}
	}

	/// <summary>
	/// 请求漂流瓶记录
	/// </summary>
	public class protoDriftBottleRecordRequest : MsgHead 
	{
		/// <summary>
		/// Setting protocol_id here tags each new instance as a record request before packing.
		/// </summary>
		public protoDriftBottleRecordRequest()
		{
			protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_RECORD_REQUEST;
		}

		public UInt32 type;

		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(type);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out type);
		}
	}

	/// <summary>
	/// 返回漂流瓶记录
	/// </summary>
	public class protoDriftBottleRecordResponse : MsgHead 
	{ 
		public UInt32 type = 0;
		public List<BottleRecordInfo> vecBottleRecord = new List<BottleRecordInfo>();
		
		public protoDriftBottleRecordResponse()
		{
		}

		public protoDriftBottleRecordResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		/// <summary>
		/// Example layout for two records, the first holding three items: count 2, then uin, nick,
		/// time and id, then item count 3, then three (type, id, num) triples, then pwd, status and
		/// curChangePwdCount, then the second record, and finally type.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			UInt32 size;
			packHeader(ba);
			// size is reused: it first holds the record count, then each record's item count.
			size = ( UInt32 )vecBottleRecord.Count;
			ba.write(size);
			foreach (BottleRecordInfo value in vecBottleRecord)
			{
				ba.write(value.uin);
				ba.write(value.nick);
				ba.write(value.time);
				ba.write(value.id);
				size = (UInt32)value.vecBottleItem.Count;
				ba.write(size);
				foreach (var item in value.vecBottleItem)
				{
					ba.write(item.type);
					ba.write(item.id);
					ba.write(item.num);
				}
				// These three fields follow the item list, so a reader must consume every item
				// before it reaches them.
				ba.write(value.pwd);
				ba.write(value.status);
				ba.write(value.curChangePwdCount);
			}
			// type comes last, after every record, which is not where the request puts it.
			ba.write(type);
			packTail(ba);
		}
		
		public override void getData(ByteArray ba)
		{
			UInt32 vecBottleRecordLength = 0;
			BottleRecordInfo vecBottleRecordItem = new BottleRecordInfo();
			UInt32 vecBottleItemLength = 0;
			BottleItemInfo vecBottleItemItem = new BottleItemInfo();
			getHeader(ba);
			ba.read(out vecBottleRecordLength);
			for (UInt32 i = 0; i < vecBottleRecordLength; i++)
			{
				// A fresh BottleRecordInfo is made on each pass, so the entries added to the list
				// are separate objects.
				vecBottleRecordItem = new BottleRecordInfo ();

				ba.read(out vecBottleRecordItem.uin);
				ba.read(out vecBottleRecordItem.nick);
				ba.read(out vecBottleRecordItem.time);
				ba.read(out vecBottleRecordItem.id);
				// The item count is read again for each record; a count of zero skips the inner
				// loop and goes straight on to pwd.
				ba.read(out vecBottleItemLength);

				for (UInt32 j = 0; j < vecBottleItemLength; j++)
				{
					vecBottleItemItem  = new BottleItemInfo ();

					ba.read(out vecBottleItemItem.type);
					ba.read(out vecBottleItemItem.id);
					ba.read(out vecBottleItemItem.num);
					vecBottleRecordItem.vecBottleItem.Add(vecBottleItemItem);
				}

				ba.read(out vecBottleRecordItem.pwd);
				ba.read(out vecBottleRecordItem.status);
				ba.read(out vecBottleRecordItem.curChangePwdCount);
				// Records are appended to vecBottleRecord; through the byte[] constructor the list
				// starts empty, so it ends up holding exactly the decoded count.
				vecBottleRecord.Add(vecBottleRecordItem);
			}
			ba.read(out type);
		}
	}

	/// <summary>
	/// 取回漂流瓶
	/// </summary>
	public class protoDriftBottleTakebackRequest : MsgHead 
	{
		public protoDriftBottleTakebackRequest()
		{
			// protocol_id is set here so the packed header identifies the takeback request.
			protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_TAKEBACK_REQUEST;
		}

		public String id;

		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(id);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out id);
		}
	}

	/// <summary>
	/// 返回取回漂流瓶结果
	/// </summary>
	public class protoDriftBottleTakebackResponse : MsgHead 
	{
		public Int32 result;

		public protoDriftBottleTakebackResponse()
		{
		}

		public protoDriftBottleTakebackResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(result);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out result);
		}
	}

	/// <summary>
	/// 密钥通知
	/// </summary>
	public class protoEncryptKeyNotify : MsgHead 
	{
		/// <summary>
		/// getData overwrites this default with the key read from the stream, and packData sends
		/// whatever key currently holds.
		/// </summary>
		public String key = "KEY_PLACEHOLDER";	// 密钥

		public protoEncryptKeyNotify()
		{
		}

		public protoEncryptKeyNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(key);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out key);
		}
	}


	/// <summary>
	/// 兑换充值通知
	/// </summary>
	public class protoExchangeRechargeNotify : MsgHead 
	{
		public uint uin;
		public uint exchangeId;
		public uint itemId;
		public uint rmb;	// 充值金额
		public uint rechargeId;

		public protoExchangeRechargeNotify()
		{
		}

		public protoExchangeRechargeNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		/// <summary>
		/// The five uint fields are written in declaration order, with rmb as the recharge amount.
		/// </summary>
		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(exchangeId);
			ba.write(itemId);
			ba.write(rmb);
			ba.write(rechargeId);
			
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out exchangeId);
			ba.read(out itemId);
			ba.read(out rmb);
			ba.read(out rechargeId);
		}
	}


	/// <summary>
	/// 血控可强制掉落道具
	/// </summary>
	public class protoFishGainItemsNotify : MsgHead 
	{
		public uint uin;
		public List<FishHitDataV1> hitData = new List<FishHitDataV1>();
		public protoFishGainItemsNotify()
		{
		}

		public protoFishGainItemsNotify(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(uin);
			// The entry count is written before the entries, and each entry carries fishid,
			// itemTypeId and num.
			uint fishNum = (uint)hitData.Count;
			ba.write(fishNum);
			foreach (var value in hitData)
			{
				ba.write(value.fishid);
				ba.write(value.itemTypeId);
				ba.write(value.num);
			}
			packTail(ba);
		}
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			uint fishNum = 0;
			ba.read(out fishNum);
			// A count of zero adds nothing; otherwise a new FishHitDataV1 is filled and appended
			// on each pass.
			for (uint index = 0; index < fishNum; ++index)
			{
				FishHitDataV1 data = new FishHitDataV1();
				ba.read(out data.fishid);
				ba.read(out data.itemTypeId);
				ba.read(out data.num);
				hitData.Add(data);
			}
		}
	}

	/// <summary>
	/// 比赛领取
	/// </summary>
	public class protoFishMatchInfoRequest : MsgHead 
	{
		public uint uin;	// uin
		public string MatchId;

		public override void packData(ByteArray ba) 
		{
			// The body is uin followed by the MatchId string.
			packHeader(ba);
			ba.write(uin);
			ba.write(MatchId);
			packTail(ba);
		}
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out MatchId);
		}
	}

	/// <summary>
	/// 比赛领取
	/// </summary>
	public class protoFishMatchInfoResponse : MsgHead 
	{
		public uint uin;
		public string MatchId;
		public List<MATCH_FISH_INFO> vecFishInfo = new List<MATCH_FISH_INFO>() ;

		public uint taxRate;
		public uint tax;

		public override void packData(ByteArray ba) 
		{
			// Body layout: uin, MatchId, the fish count, then (nFishId, nNumber) pairs, then
			// taxRate and tax.
			packHeader(ba);
			ba.write(uin);
			ba.write(MatchId);

			uint uiFishSize = (uint)vecFishInfo.Count;
			ba.write(uiFishSize);
			foreach (MATCH_FISH_INFO mi in vecFishInfo) 
			{
				ba.write(mi.nFishId);
				ba.write(mi.nNumber);
			}
			ba.write(taxRate);
			ba.write(tax);
			packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out MatchId);

			UInt32 uiFishSize = 0;
			ba.read(out uiFishSize);
			for (UInt32 i = 0; i < uiFishSize; i++)
			{
				MATCH_FISH_INFO mi = new MATCH_FISH_INFO ();
				ba.read(out mi.nFishId);
				ba.read(out mi.nNumber);
				vecFishInfo.Add(mi);
			}
			// taxRate and tax follow the list, so they are read only after every pair.
			ba.read(out taxRate);
			ba.read(out tax);
		}
	}

	/// <summary>
	/// 渔场战绩
	/// </summary>
	public class protoFishMatchResultRequest : MsgHead 
	{
		public uint uin;
		public uint nPage;

		public override void packData(ByteArray ba) 
		{
			// The body is uin then nPage, the requested page number.
			packHeader(ba);
			ba.write(uin);
			ba.write(nPage);
			packTail(ba);
		}
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out nPage);
		}
	}
	/// <summary>
	/// 渔场战绩v2
	/// </summary>
	public class protoFishMatchResultRequestV2 : MsgHead 
	{
		public uint uin;
		public uint nPage;
		/// <summary>
		/// The body layout is identical to the first version, so the body alone does not tell the
		/// two requests apart.
		/// </summary>
		public override void packData(ByteArray ba) 
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(nPage);
			packTail(ba);
		}
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(out uin);
			ba.read(out nPage);
		}
	}
}
