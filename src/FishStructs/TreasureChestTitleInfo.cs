/*
 * Holds a lottery id, an is_default marker and a display title string.
 */
namespace FishStructs
{
	public class TreasureChestTitleInfo
	{
		public uint lottery_id;

		public uint is_default;

		public string title;
	}
}
