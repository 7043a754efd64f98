/*
 * User level contract: init, level query, level-up notice handling, and setting the level for a
 * uin.
 */
using FishStructs;

namespace QWLib
{
	public interface IUserLevelManager
	{
		void Init ();
		
		void queryUserLevel();
		
		void onUserLevelUp(protoUserLevelUpNotify msg);
		
		void setUserlevel(uint uin, uint level);
	}
}
