/*
 * Describes one worn item: its type id, time left, status and reserves.
 */
namespace FishStructs
{
	public class WearedItemInfo
	{
		public uint itemTypeId;

		public uint leftTime;

		public uint status;

		public uint reverse1;

		public string reverse2 = "";
	}
}
