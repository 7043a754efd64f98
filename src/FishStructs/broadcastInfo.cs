/*
 * Pairs a numeric broadcast type with its data carried as a string.
 */
namespace FishStructs
{
	public class broadcastInfo
	{
		public uint type;

		public string data;
	}
}
