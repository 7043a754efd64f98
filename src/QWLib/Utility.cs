/*
 * Static helpers grouped into nested classes: time conversion, enum lookup, MD5 hex digests, IP
 * address checks, PlayerPrefs-backed settings and byte-size formatting. The helpers share no state
 * with each other; each works only from its arguments, the clock, DNS or PlayerPrefs. The
 * SettingTool readers return the caller's default for empty or absent keys, and log the absent
 * ones through QWDebug.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;

namespace QWLib
{
	public static class Utility
	{
		public static class DateTimeTool {
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static long TimeSpan()
			{
				// Gives milliseconds since the Unix epoch: floored whole UTC seconds times 1000,
				// plus the current millisecond component, so 1,700,000,000 s and 250 ms give
				// 1,700,000,000,250.
				long rst = (long)Math.Floor((DateTime.UtcNow - new DateTime(1970,1,1,0,0,0,0)).TotalSeconds);
				return rst * 1000 + DateTime.Now.Millisecond;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static DateTime UnixTimestampToDateTime(long timestamp) {
				// Takes seconds, not milliseconds, so a value from TimeSpan above must be divided
				// by 1000 first; the result is converted to local time.
				DateTime time = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
				return time.AddSeconds(timestamp).ToLocalTime();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static float TimePassed (long startTime) {
				// startTime must be in DateTime.Now ticks; a tick is 100 ns, so dividing by
				// 10,000,000 yields seconds, e.g. 25,000,000 ticks give 2.5.
				float times = (DateTime.Now.Ticks-startTime);
				return times/10000000F;
			}
		}

		public static class EnumTool {

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static T GetEnumValue<T>(int value, T defValue) where T : struct, IConvertible {
				// Scans every member in order and compares its integer value; the first match wins
				// when members share a value, and defValue is returned when none matches.
				foreach (T item in Enum.GetValues(typeof(T))) {
					if (value == Convert.ToInt32(item)) {
						return item;
					}
				}
				return defValue;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static string GetDescription(Enum value) {
				// Finds the enum member's field by its name to read its DescriptionAttribute, and
				// falls back to the name itself when the member has no such attribute.
				FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
				var attribs = (System.ComponentModel.DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
				return attribs.Length > 0 ? attribs[0].Description : value.ToString();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetMD5(string inputStr)
		{
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] buffer = Encoding.UTF8.GetBytes(inputStr);
			byte[] hashByte = md5.ComputeHash(buffer, 0, buffer.Length);
			string md5Str = string.Empty;
			// Each byte becomes two lowercase hex digits, since PadLeft restores the leading zero
			// that Convert drops; 0x0a yields "0a", and the 16-byte digest gives 32 characters.
			for (int i = 0; i < hashByte.Length; i++) {
				md5Str += Convert.ToString(hashByte[i], 16).PadLeft(2, '0');
			}
			md5Str = md5Str.PadLeft(32, '0');
			md5.Clear();
			return md5Str;
		}

		public static class NetTool {
			static readonly string TEST_WEBSITE = "www.sina.com";
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Obsolete("改用IsIPV6方法判断")]
			public static bool CheckIsIPV6()
			{
				try {
					// Only the first resolved address decides the result; lookup failures are
					// logged and reported as false.
					IPAddress[] ips = System.Net.Dns.GetHostAddresses(TEST_WEBSITE);
					if (ips.Length > 0) {
						IPAddress ip = ips[0];
						if (ip.AddressFamily == AddressFamily.InterNetworkV6) {
							return true;
						}
					}
				} catch (Exception e) {
					QWDebug.Error(e.Message.ToString());
				}
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static bool IsIPV4(string ip)
			{
				IPAddress ary;
				bool bool1 = IPAddress.TryParse(ip, out ary);
				if (bool1) {
					bool1 = (ary.AddressFamily == AddressFamily.InterNetwork);
				}
				return bool1;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static bool IsIPV6(string server)
			{
				return false;
			}
		}

		public static class SettingTool {
			/// <summary>
			/// 设置相关字段数据
			/// </summary>
			/// <param name="Key">Key.</param>
			/// <param name="Value">Value.</param>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static bool Save (string key, object value) {
				if (string.IsNullOrEmpty(key)) {
					return false;
				}
				// Int and uint go through SetInt, and a uint above int.MaxValue makes
				// Convert.ToInt32 throw; float uses SetFloat; any other type, such as double, long
				// or bool, is stored as its string form.
				if (value is int) {
					UnityEngine.PlayerPrefs.SetInt(key, Convert.ToInt32(value));
				} else if (value is uint) {
					UnityEngine.PlayerPrefs.SetInt(key, Convert.ToInt32(value));
				} else if (value is float) {
					UnityEngine.PlayerPrefs.SetFloat(key, Convert.ToSingle(value));
				} else {
					UnityEngine.PlayerPrefs.SetString(key, Convert.ToString(value));
				}
				return true;
			}

			/// <summary>
			/// 读取int数据，如不存在则返回传入的默认值
			/// </summary>
			/// <param name="key">Key.</param>
			/// <param name="defaultVlue">Default vlue.</param>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static int ReadInt(string key, int defaultVlue = 0) {
				if (string.IsNullOrEmpty(key)) {
					return defaultVlue;
				}
				// An absent key is logged before the default is returned; an empty key returns the
				// default without logging.
				if (!UnityEngine.PlayerPrefs.HasKey(key)) {
					QWDebug.Warn(string.Format("key {0} no existe!", key));
					return defaultVlue;
				}
				return UnityEngine.PlayerPrefs.GetInt(key, defaultVlue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static float ReadFloat(string key, float defaultVlue = 0f) {
				if (string.IsNullOrEmpty(key)) {
					return defaultVlue;
				}
				if (!UnityEngine.PlayerPrefs.HasKey(key)) {
					QWDebug.Warn(string.Format("key {0} no existe!", key));
					return defaultVlue;
				}
				return UnityEngine.PlayerPrefs.GetFloat(key, defaultVlue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static string ReadString(string key, string defaultVlue = "") {
				if (string.IsNullOrEmpty(key)) {
					return defaultVlue;
				}
				if (!UnityEngine.PlayerPrefs.HasKey(key)) {
					QWDebug.Warn(string.Format("key {0} no existe!", key));
					return defaultVlue;
				}
				return UnityEngine.PlayerPrefs.GetString(key, defaultVlue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static bool DeleteKey(string key) {
				if (string.IsNullOrEmpty(key)) {
					return false;
				}
				// Returns true only when a key was actually removed.
				if (UnityEngine.PlayerPrefs.HasKey(key)) {
					UnityEngine.PlayerPrefs.DeleteKey(key);
					return true;
				}
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static bool HasKey(string key) {
				if (string.IsNullOrEmpty(key)) {
					return false;
				}
				return UnityEngine.PlayerPrefs.HasKey(key);
			}

			/// <summary>
			/// 清除所有本地保存的数据
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void Clear() {
				UnityEngine.PlayerPrefs.DeleteAll();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetBytesReadable(long i, string retainedDecimal = "0.### ") {
			var sign = (i < 0 ? "-" : "");
			double readable = (i < 0 ? -i : i);
			string suffix;;
			// Each threshold is a power of 1024. The value is shifted ten bits short of its unit,
			// so the final division by 1024 keeps a fraction: 3,145,728 >> 10 is 3072, and 3072 /
			// 1024 gives 3 MB.
			if (i >= 0x1000000000000000) // Exabyte
			{
				suffix = "EB";
				readable = (double) (i >> 50);
			}
			else if (i >= 0x4000000000000) // Petabyte
			{
				suffix = "PB";
				readable = (double) (i >> 40);
			}
			else if (i >= 0x10000000000) // Terabyte
			{
				suffix = "TB";
				readable = (double) (i >> 30);
			}
			else if (i >= 0x40000000) // Gigabyte
			{
				suffix = "GB";
				readable = (double) (i >> 20);
			}
			else if (i >= 0x100000) // Megabyte
			{
				suffix = "MB";
				readable = (double) (i >> 10);
			}
			else if (i >= 0x400) // Kilobyte
			{
				suffix = "KB";
				readable = (double) i;
			}
			else
			{
				return i.ToString(sign + "0 B"); // Byte
			}
			readable = readable / 1024;

			// The trailing space in the default format separates the number from the suffix, so
			// 1536 gives "1.5 KB".
			return sign + readable.ToString(retainedDecimal) + suffix;
		}
	}
}
