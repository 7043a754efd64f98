/*
 * Defines request, response and notify messages, each derived from MsgHead, that serialize
 * themselves to and from a ByteArray. Every packData writes the header, then the message's fields
 * in declaration order, then the tail. The matching getData reads the header and the same fields
 * in the same order, and reads no tail. Lists go on the wire as a uint count followed by that many
 * entries. Because reader and writer must agree field by field, changing one method's order or
 * types without the other breaks decoding.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace FishStructs
{
	public class protoShakeMoneyTreeResponse : MsgHead
	{
		public int result;

		public int gainCoin;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			// The header comes first and the tail comes last, with the payload between them, so
			// all the messages here share one frame layout.
			packHeader(ba);
			ba.write(result);
			ba.write(gainCoin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			// Each read must mirror packData's sequence exactly; result is consumed before
			// gainCoin, just as they were written.
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref gainCoin);
		}
	}
	public class protoSignInRequest : MsgHead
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
	public class protoSignInRespone : MsgHead
	{
		public uint signInReward;

		public uint contiReward;

		public uint totalReward;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(signInReward);
			ba.write(contiReward);
			ba.write(totalReward);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref signInReward);
			ba.read(ref contiReward);
			ba.read(ref totalReward);
		}
	}
	public class protoSigninInfoRequest : MsgHead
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
	public class protoSigninInfoResponse : MsgHead
	{
		public uint status;

		public uint totalDays;

		public string url;

		public List<uint> vecRewardInfo = new List<uint>();

		public List<SigninExtraRewardInfo> vecExtraRewardInfo = new List<SigninExtraRewardInfo>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			// The payload order is status, totalDays, url, the reward list, then the extra-reward
			// list, and getData depends on exactly this order.
			packHeader(ba);
			ba.write(status);
			ba.write(totalDays);
			ba.write(url);
			// The count is written as a uint before the elements so the reader knows how many to
			// expect; for example, rewards [5, 7] go out as 2, 5, 7.
			ba.write((uint)vecRewardInfo.Count);
			foreach (uint item in vecRewardInfo)
			{
				ba.write(item);
			}
			ba.write((uint)vecExtraRewardInfo.Count);
			// Each extra reward is flattened into three consecutive fields, day, rewardId and
			// status, with no per-entry length.
			foreach (SigninExtraRewardInfo item2 in vecExtraRewardInfo)
			{
				ba.write(item2.day);
				ba.write(item2.rewardId);
				ba.write(item2.status);
			}
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref status);
			ba.read(ref totalDays);
			ba.read(ref url);
			// indexLen comes from the stream, so the loop runs exactly as many times as the
			// sender's count. A count of 0 adds nothing.
			uint indexLen = 0u;
			ba.read(ref indexLen);
			for (uint index = 0u; index < indexLen; index++)
			{
				uint num = 0u;
				ba.read(ref num);
				// Entries are appended to whatever the list already holds, so reading into an
				// instance that was filled before leaves the old entries in front of the decoded
				// ones.
				vecRewardInfo.Add(num);
			}
			uint extraLen = 0u;
			ba.read(ref extraLen);
			for (uint index = 0u; index < extraLen; index++)
			{
				// A new object is created for each entry so that every list element is a separate
				// instance rather than one object read over and over.
				SigninExtraRewardInfo info = new SigninExtraRewardInfo();
				ba.read(ref info.day);
				ba.read(ref info.rewardId);
				ba.read(ref info.status);
				vecExtraRewardInfo.Add(info);
			}
		}
	}
	public class protoSynAuctionPublishInfoNotify : MsgHead
	{
		public List<AuctionPublishInfo> auctionPublishInfo = new List<AuctionPublishInfo>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// Each auction entry occupies ten consecutive fields, from index through countDown,
			// and the reader consumes them in this same order.
			ba.write((uint)auctionPublishInfo.Count);
			foreach (AuctionPublishInfo item in auctionPublishInfo)
			{
				ba.write(item.index);
				ba.write(item.itemId);
				ba.write(item.periods);
				ba.write(item.totalShare);
				ba.write(item.userShare);
				ba.write(item.winnerShare);
				ba.write(item.winnerName);
				ba.write(item.publishTime);
				ba.write(item.bWin);
				ba.write(item.countDown);
			}
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint count = 0u;
			ba.read(ref count);
			// The loop is bounded by the received count; with count 0 the list keeps its prior
			// contents and no entry fields are consumed.
			for (uint index = 0u; index < count; index++)
			{
				AuctionPublishInfo info = new AuctionPublishInfo();
				ba.read(ref info.index);
				ba.read(ref info.itemId);
				ba.read(ref info.periods);
				ba.read(ref info.totalShare);
				ba.read(ref info.userShare);
				ba.read(ref info.winnerShare);
				ba.read(ref info.winnerName);
				ba.read(ref info.publishTime);
				ba.read(ref info.bWin);
				ba.read(ref info.countDown);
				auctionPublishInfo.Add(info);
			}
		}
	}
	public class protoSynAuctionShareInfoNotify : MsgHead
	{
		public List<AuctionShareNotify> auctionShareNotify = new List<AuctionShareNotify>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// Each share entry is seven fields. This differs from the publish layout above, so the
			// two entry types cannot be read with each other's code.
			ba.write((uint)auctionShareNotify.Count);
			foreach (AuctionShareNotify item in auctionShareNotify)
			{
				ba.write(item.index);
				ba.write(item.itemId);
				ba.write(item.periods);
				ba.write(item.currentShare);
				ba.write(item.userShare);
				ba.write(item.status);
				ba.write(item.countDown);
			}
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint count = 0u;
			ba.read(ref count);
			for (uint index = 0u; index < count; index++)
			{
				// A fresh instance is created per entry, so each list element is a separate
				// object; its fields are filled in wire order.
				AuctionShareNotify notify = new AuctionShareNotify();
				ba.read(ref notify.index);
				ba.read(ref notify.itemId);
				ba.read(ref notify.periods);
				ba.read(ref notify.currentShare);
				ba.read(ref notify.userShare);
				ba.read(ref notify.status);
				ba.read(ref notify.countDown);
				auctionShareNotify.Add(notify);
			}
		}
	}
	public class protoSynBetFishActive : MsgHead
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
	public class protoSynBetFishStartNotify : MsgHead
	{
		public uint fishId;

		public uint gainCoin;

		public uint totalCountdown;

		public uint roundCountdown;

		public uint resultCountdown;

		public uint baseCost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// Six uint fields follow the header, and the receiver reads them in the same order:
			// fishId, gainCoin, the three countdowns, then baseCost.
			ba.write(fishId);
			ba.write(gainCoin);
			ba.write(totalCountdown);
			ba.write(roundCountdown);
			ba.write(resultCountdown);
			ba.write(baseCost);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref fishId);
			ba.read(ref gainCoin);
			ba.read(ref totalCountdown);
			ba.read(ref roundCountdown);
			ba.read(ref resultCountdown);
			ba.read(ref baseCost);
		}
	}
	public class protoSynGiveupBetFish : MsgHead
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
