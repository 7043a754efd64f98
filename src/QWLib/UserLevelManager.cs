/*
 * Keeps the player's level in step with the server. A level-up notice for the local player updates
 * the user data and that player's room seat, then either fetches a reward and raises an event or
 * plays an effect. Leaving a game queries the level again.
 */
using FishStructs;
using QWData;
using QWPacket;

namespace QWLib
{
	public class UserLevelManager : ManagerBase<UserLevelManager, IUserLevelManager>, IUserLevelManager
	{
		public UserLevelManager()
		{
		}

		public override void Init()
		{
			base.Init();
		}

		public void queryUserLevel()
		{
			ReqUserLevel.sendRequest();
		}

		public void onUserLevelUp(protoUserLevelUpNotify msg)
		{
			// Notices for other players stop here; their levels arrive only through sync messages
			// that call setUserlevel.
			if (DataModule<DataUser>.Instance.uin != msg.uin)
			{
				return;
			}
			DataModule<DataUser>.Instance.level = msg.level;
			DataModule<DataUser>.Instance.exp = msg.exp;
			this.setUserlevel(msg.uin, msg.level);
			// A zero rewardId means there is no reward, so the effect plays instead of the event.
			if (msg.rewardId != 0u)
			{
				ManagerBase<RewardManager, IRewardManager>.Instance.getReward(msg.rewardId, delegate(RewardData data)
				{
					EventSystem.SendEvent(Event_GAME.userLevelUp, data);
				});
			}
			else
			{
				GameController.getSceneMgr().LevelUpEffectMgr.playEffect(msg.level);
			}
		}

		public void setUserlevel(uint uin, uint level)
		{
			IRoomUser user = DataModule<DataGame>.Instance.room.getUserByUin(uin);
			if (user.IsNullOrDestroyed<IRoomUser>())
			{
				return;
			}
			user.userLevel = level;
			EventSystem.SendEvent(Event_GAME.userLevelSync, user);
		}

		public override void OnLeaveGame()
		{
			this.queryUserLevel();
		}
	}
}
