/*
 * Describes one server endpoint by its host, port and options. It picks a port at random from a
 * comma-separated list, derives the address family from the host string, and treats two entries as
 * equal when host and port match.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using static QWLib.Utility;
using UnityEngine;
using QWLib;

namespace ValbeRo
{
	public class ServInfo
	{
		public string strServer;
		public bool isIp;
		public string strIp;
		public int nPort;
		public ServerType nType;
		public bool autoReconn;
		public List<int> portList = new List<int>();

		/// <summary>
		/// Worked out from strServer on every read rather than stored; anything NetTool.IsIPV6
		/// rejects counts as IPv4.
		/// </summary>
		public IP_FAMILY ipFamily
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (NetTool.IsIPV6(strServer))
				{
					return IP_FAMILY.IP_V6;
				}
				else
				{
					return IP_FAMILY.IP_V4;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitPort(string strPortList, int defaultPort)
		{
			// On a null or empty list, nPort stays as it was; defaultPort is not applied.
			if (strPortList.IsNullOrEmpty())
			{
				return;
			}

			string[] split = strPortList.Split(',');
			int cnt = split.Length;

			for (int i = 0; i < cnt; i++)
			{
				int port;
				// Entries that do not parse are skipped, so "80,x,443" adds 80 and 443.
				if (!int.TryParse(split[i], out port))
				{
					continue;
				}

				portList.Add(port);
			}

			// The integer Random.Range excludes its upper bound, so the index runs from 0 to
			// Count-1. The list is not cleared, so ports from earlier calls remain candidates.
			nPort = portList.Count > 0 ? portList[UnityEngine.Random.Range(0, portList.Count)] : defaultPort;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(ServInfo other)
		{
			if (other.IsNullOrDestroyed())
			{
				return false;
			}

			// isIp, strIp, nType and autoReconn do not affect equality.
			return strServer == other.strServer && nPort == other.nPort;
		}
	}
}
