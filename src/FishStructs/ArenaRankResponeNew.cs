/*
 * Carries an arena ranking reply: the player's date flag, reward flag, score and rank, then a
 * counted list of ranked entries. packData and getData handle the fields in the same order, so a
 * field added to one must go into the other at the same place.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ArenaRankResponeNew : MsgHead
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(date_flag);
			ba.write(reward_flag);
			ba.write(score);
			ba.write(rank);
			// The entry count is written as a uint ahead of the entries so the reader knows how
			// many five-field records follow; an empty list writes 0 and nothing more.
			uint num = (uint)rank_list.Count;
			ba.write(num);
			foreach (NewRankInfoVip newRankInfoVip in rank_list)
			{
				ba.write(newRankInfoVip.uin);
				ba.write(newRankInfoVip.nick);
				ba.write(newRankInfoVip.score);
				ba.write(newRankInfoVip.rank);
				ba.write(newRankInfoVip.vip);
			}
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref date_flag);
			ba.read(ref reward_flag);
			ba.read(ref score);
			ba.read(ref rank);
			uint num = 0U;
			ba.read(ref num);
			// With num 3, three new entries are built, each read in the same order packData wrote
			// them.
			for (uint num2 = 0U; num2 < num; num2 += 1U)
			{
				NewRankInfoVip newRankInfoVip = new NewRankInfoVip();
				ba.read(ref newRankInfoVip.uin);
				ba.read(ref newRankInfoVip.nick);
				ba.read(ref newRankInfoVip.score);
				ba.read(ref newRankInfoVip.rank);
				ba.read(ref newRankInfoVip.vip);
				// Entries are appended and the list is never cleared here, so decoding twice into
				// one instance keeps both sets.
				rank_list.Add(newRankInfoVip);
			}
		}

		public uint date_flag;

		public uint reward_flag;

		public long score;

		public int rank;

		public List<NewRankInfoVip> rank_list = new List<NewRankInfoVip>();
	}
}
