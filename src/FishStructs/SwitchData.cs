/*
 * Pairs a numeric id with a flag value; it has no serialization logic.
 */
namespace FishStructs
{
	public class SwitchData
	{
		public SwitchData()
		{
		}

		public uint id;

		public uint flag;
	}
}
