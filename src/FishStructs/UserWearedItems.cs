using System.Collections.Generic;

namespace FishStructs
{
	/// <summary>
	/// The item ids worn by one user.
	/// </summary>
	public class UserWearedItems
	{
		public uint uin;

		public List<uint> itemList = new List<uint>();
	}
}
