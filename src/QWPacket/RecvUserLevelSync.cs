/*
 * Applies each level entry in a sync message to the matching room user; setUserlevel skips entries
 * that have no such user.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
	public class RecvUserLevelSync : RecvMsgBase
	{
		public RecvUserLevelSync()
		{
		}

		protected override bool OnRecv()
		{
			protoUserLevelSync protoUserLevelSync = new protoUserLevelSync(this.msgdata);
			foreach (LevelInfo levelInfo in protoUserLevelSync.vecUserLevel)
			{
				ManagerBase<UserLevelManager, IUserLevelManager>.Instance.setUserlevel(levelInfo.uin, levelInfo.level);
			}
			return true;
		}
	}
}
