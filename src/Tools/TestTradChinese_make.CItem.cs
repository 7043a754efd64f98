/*
 * Holds one record: an integer id with two string values.
 */
using UnityEngine;

namespace Tools
{
    public partial class TestTradChinese_make : MonoBehaviour
    {
		private class CItem
		{
			public int id;
			public string value1;
			public string value2;
		}
	}
}
