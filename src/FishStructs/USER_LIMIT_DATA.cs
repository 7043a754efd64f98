/*
 * Holds a limit id, its status and two reserve fields.
 */
namespace FishStructs
{
	public class USER_LIMIT_DATA
	{
		public uint limitId;

		public uint status;

		public uint reserve1;

		public string reserve2;
	}
}
