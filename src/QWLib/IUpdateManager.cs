/*
 * Update flow contract. It exposes UpdateManager.STATUS, connect and finish, and a version update
 * that takes a version code and a URL.
 */
using UnityEngine;
namespace QWLib
{
	public interface IUpdateManager
	{
		UpdateManager.STATUS status{get;}

		void finish();
		
		void connect();

		void UpateVersion (uint vercode,string url);
	}
}
