/*
 * Pairs a cost type with a cost amount; it is plain data with no behavior.
 */
namespace FishStructs
{
	public class TreasureChestCostInfo
	{
		public TreasureChestCostInfo()
		{
		}

		public uint costType;

		public uint cost;
	}
}
