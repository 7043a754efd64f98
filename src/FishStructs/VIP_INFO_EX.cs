/*
 * Stores one VIP level's numeric settings and a reward string, with no behavior. Nearly every
 * field is a uint, so an unset field reads as zero rather than null.
 */
namespace FishStructs
{
	public class VIP_INFO_EX
	{
		public uint id;

		public uint level;

		public uint exp;

		public uint exp_interval;

		public string reward;

		public uint fish_conversion;

		public uint conversion_lottery;

		public uint seven_reward;

		public uint match_plus;

		public uint privileges;

		public uint permutation;

		public uint seven_describe;

		public uint signin_plus;

		public uint oar;

		public uint oar_times;

		public uint remittance_times;

		public uint present_coin_tax;

		public uint present_limit_daily;

		public uint present_limit_everytime;
	}
}
