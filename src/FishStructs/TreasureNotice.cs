/*
 * Holds one notice entry: an index, a time, an account string and content text.
 */
namespace FishStructs
{
	public class TreasureNotice
	{
		public uint nIndex;

		public uint nTime;

		public string szAccount;

		public string szContent;
	}
}
