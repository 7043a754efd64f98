/*
 * Declares HTTP callback delegates and the client contract for GET and POST requests. Each call
 * takes a timeout and returns an int. The result comes back later through an HttpResult plus the
 * response text, or through a file for CDN downloads.
 */
using UnityEngine;
using System.Collections.Generic;
using ValbeRo;

namespace QWLib
{
	public delegate void onHttpCallback(HttpResult ret,string result);
	
	/// <summary>
	/// Same shape as onHttpCallback, plus the param object that the caller passed to
	/// reqHttpGetWithParam.
	/// </summary>
	public delegate void onHttpCallbackParam(HttpResult ret, string result, object param);

	public delegate void OnHttpProgressCallback(float progress);

	public delegate void OnDownCdnFile(HttpResult ret, HttpFile file);

	public interface IHttpClientManager {
		int reqHttpGet(string strUrl, float timeOut, onHttpCallback func = null);
		
		int reqHttpPost(string strUrl, float timeOut, WWWForm data, onHttpCallback func = null);
		
		/// <summary>
		/// Raw-body POST. Unlike the WWWForm overload, it takes a byte array and an optional header
		/// dictionary.
		/// </summary>
		int reqHttpPost(string strUrl, float timeOut, byte[] postData, Dictionary<string, string> headers = null, onHttpCallback func = null);
		
		int reqHttpGet(HttpItem item, float timeOut, onHttpCallback func = null);
		
		/// <summary>
		/// Here the callback is required, not optional, because the param is only returned through
		/// it.
		/// </summary>
		int reqHttpGetWithParam(string strUrl, float timeOut, onHttpCallbackParam func, object param = null);
	}
}
