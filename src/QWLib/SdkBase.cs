using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace QWLib
{
	/// <summary>
	/// Default sdk: every hook does nothing, and the query methods report no channel login and no
	/// channel exit, returning null for getAlnonix.
	/// </summary>
	public class SdkBase : QWMonoBehaviour, ISdk
	{
		public bool isChgUser { get; set; }
		/// <summary>
		/// isChgUser starts false for each new sdk component.
		/// </summary>
		private void Awake()
		{
			isChgUser = false;
		}
		public virtual IAlnonix getAlnonix(int index = 0)
		{
			return null;
		}
		public virtual void ReadConfig()
		{
		}
		public virtual void InitSdk()
		{
		}
		public virtual bool HasChannelLogin(string loginChannel = "")
		{
			return false;
		}
		public virtual void Login(string loginChannel = "")
		{
		}
		public virtual void UpdateRoleDate()
		{
		}
		public virtual void AlnonixLogin()
		{
		}
		public virtual bool HasChannelExitGame()
		{
			return false;
		}
		public virtual void LoginOut()
		{
		}
		public virtual void ExitGame()
		{
		}
		public virtual void ChangeUser()
		{
		}
	}
}
