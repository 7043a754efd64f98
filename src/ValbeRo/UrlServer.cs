/*
 * Pairs an http and an https UrlItem for one server and writes both to a debug group, labelled
 * with _name.
 */
using QWLib;
namespace ValbeRo
{
	public class UrlServer
	{
		private string _name;

		public UrlItem http = new UrlItem("http");

		public UrlItem https = new UrlItem("https");

		public void WriteDebug(SRDebugDataGroup debug)
		{
			if (!Extension.IsNullOrDestroyed(debug))
			{
				http.WriteDebug(debug, _name);
				https.WriteDebug(debug, _name);
			}
		}
	}
}
