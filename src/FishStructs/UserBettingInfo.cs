/*
 * Records one bet as animal, color and chip amount; it is plain data.
 */
namespace FishStructs
{
	public class UserBettingInfo
	{
		public UserBettingInfo()
		{
		}

		public uint animal;

		public uint color;

		public uint chip;
	}
}
