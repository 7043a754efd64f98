/*
 * Holds one wealth-rank entry; wealth is a ulong, while vip is a uint.
 */
namespace FishStructs
{
	public class WealthRankInfo
	{
		public uint uin;

		public string nick;

		public string pic;

		public ulong wealth;

		public uint vip;

		public string signature;
	}
}
