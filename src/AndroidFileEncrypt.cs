/*
 * Wraps AESHelper with a fixed key and IV, each the MD5 string of a formatted source, so
 * encryption and decryption always use identical parameters.
 */
using UnityEngine;
using System.Security.Cryptography;

public class AndroidFileEncrypt {
	
	/// <summary>
	/// Rebuilt on each call; the three parts are joined with '$' and '&amp;' before hashing.
	/// </summary>
	private static string GetPasswd() {
		string source = string.Format ("{0}${1}&{2}"
		                               , "<KEY_PART_1>"
		                               , "<KEY_PART_2>"
		                               , "<KEY_PART_3>");
		return QWLib.Utility.GetMD5 (source);
	}
	
	private static string GetIV() {
		string source = string.Format ("{0}%{1}"
		                               , "123"
		                               , "456");
		return QWLib.Utility.GetMD5 (source);
	}
	
	public static string AESEncrypt(string text) {
		string password = GetPasswd ();
		string iv = GetIV ();
		
		return AESHelper.AESEncrypt (text , password , iv);
	}
	
	public static string AESDecrypt(string text) {
		string password = GetPasswd ();
		string iv = GetIV ();
		
		return AESHelper.AESDecrypt (text , password , iv);
	}
}
