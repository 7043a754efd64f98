/*
 * Sends the game server a bank-password change request holding the current user's uin and the old
 * and new password strings exactly as given.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
	/// <summary>
	/// 修改银行密码
	/// </summary>
	public class ReqModifyBankPwd : ReqMsgBase
	{
		public ReqModifyBankPwd ()
		{
		}

		public void Request ( string oldPwd, string newPwd )
		{
			ModifyBankPassWdRequest req = new ModifyBankPassWdRequest ();
			req.uin = DataModule<DataUser>.Instance.uin;
			req.old_passwd = oldPwd;
			req.new_passwd = newPwd;
			Send (req, ServerType.GAME_SERVER);
		}
	}
}
