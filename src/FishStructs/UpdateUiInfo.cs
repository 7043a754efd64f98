/*
 * Describes one UI update entry: type, language, name, url, action, content and reserves. reserve2
 * starts as an empty string rather than null.
 */
namespace FishStructs
{
	public class UpdateUiInfo
	{
		public uint type;

		public uint language;

		public string name;

		public string url;

		public uint action;

		public string content;

		public uint reserve1;

		public string reserve2 = "";
	}
}
