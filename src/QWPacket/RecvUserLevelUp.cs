/*
 * Parses a level-up notice and passes it to the user-level manager, which ignores it unless the
 * uin matches.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
	public class RecvUserLevelUp : RecvMsgBase
	{
		public RecvUserLevelUp()
		{
		}

		protected override bool OnRecv()
		{
			protoUserLevelUpNotify notify = new protoUserLevelUpNotify(this.msgdata);
			ManagerBase<UserLevelManager, IUserLevelManager>.Instance.onUserLevelUp(notify);
			return true;
		}
	}
}
