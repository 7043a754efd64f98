/*
 * Holds one scheme's endpoint: a configured "host:port" string plus parsed domain and port, with
 * GetUrl putting the scheme prefix back in front.
 */
using System;
using UnityEngine;
using QWLib;

namespace ValbeRo
{
	public class UrlItem
	{
		private string _header;

		private string _strConfigServ;

		private string _strIp;

		private string _domain;

		private int _port;

		public UrlItem(string header)
		{
			_header = header;
		}

		public void InitServ(string url)
		{
			url = url.ToLower();
			url = url.Replace($"{_header}://", string.Empty);
			string[] array = url.Split(':');
			if (array != null && array.Length == 2)
			{
				_domain = array[0];
				_port = Convert.ToInt32(array[1]);
			}
			_strConfigServ = url;
		}

		public void InitServ(string domain, int port)
		{
			_domain = domain;
			_port = port;
			_strConfigServ = $"{domain}:{port}";
		}

		public string GetUrl()
		{
			// Uses the configured string unless an IP and a nonzero port are both set.
			if (Extension.IsNullOrEmpty(_strIp) || _port == 0)
			{
				return $"{_header}://{_strConfigServ}";
			}
			return $"{_header}://{_strIp}:{_port}";
		}

		public void WriteDebug(SRDebugDataGroup debug, string root)
		{
			if (!Extension.IsNullOrDestroyed(debug))
			{
				string text = $"{root} {_header}";
				debug.AddData($"{text} Url", _strConfigServ);
				debug.AddData($"{text} Domain", _domain);
				debug.AddData($"{text} Port", _port);
				debug.AddData($"{text} IP", _strIp);
			}
		}
	}
}
