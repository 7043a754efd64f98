/*
 * Serializes a ranking reply. packData writes a uint entry count, then five fields for each
 * RankInfo entry, then the trailing rank value, and getData reads them back in the same order.
 */
using System.Collections.Generic;
namespace FishStructs
{
	public class CoinRankRespone: MsgHead
	{
		public System.Collections.Generic.List<RankInfo> rank_list = new List<RankInfo>();
		public uint rank;
		public override void packData (ByteArray ba)
		{
			packHeader (ba);
			ba.write ((uint)this.rank_list.Count);
			foreach (RankInfo current in this.rank_list) {
				ba.write (current.uin);
				ba.write (current.rank);
				ba.write (current.nick);
				ba.write (current.score);
				ba.write (current.begin_time);
			}
			ba.write (this.rank);
			packTail (ba);
		}
		public override void getData (ByteArray ba)
		{
			getHeader (ba);
			// getData adds to rank_list without clearing it, so reusing an instance keeps any
			// earlier entries. A count of 0 skips the loop and reads only rank.
			uint num = 0u;
			ba.read (ref num);
			uint num2 = 0u;
			while (num2 < num) {
				RankInfo rankInfo = new RankInfo ();
				ba.read (ref rankInfo.uin);
				ba.read (ref rankInfo.rank);
				ba.read (ref rankInfo.nick);
				ba.read (ref rankInfo.score);
				ba.read (ref rankInfo.begin_time);
				this.rank_list.Add (rankInfo);
				num2 += 1u;
			}
			ba.read (ref this.rank);
		}
	}
}
