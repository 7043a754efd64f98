/*
 * Handles the server's reply to an enter-room request. OnRecv parses msgdata into an
 * IntoGameRespone, where a flag of 1 means success. On success, the reply either goes to
 * JoinGameManager when it is joining from inside a game, or makeRoom turns it into room state
 * before the scene advances. Any other flag is cast to ErrorType, and ShowNotify picks a message
 * and, for some codes, a follow-up action such as a retry, a fast join or GoAlnonix. getuser turns
 * each packet user into a RoomUser and fills extra fields only for the local player.
 */
using QWLib;
using static QWLib.Utility;
using QWData;
using QWPacket;

namespace QWPacket
{
    public class RecvEnterRoom : RecvMsgBase
    {
        public RecvEnterRoom()
        {
        }

        protected override bool OnRecv()
        {
            FishStructs.IntoGameRespone msg = new FishStructs.IntoGameRespone(msgdata);
            // The value 1 equals ErrorType.Succ, and every other value is handled as a failure.
            if (msg.intoroom_flag == 1)
            {
                if (QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.isInGameToJoin)
                {
                    QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.onRecvRoomInfo(msg);
                }
                else
                {
                    makeRoom(msg);
                    SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.goNextScene();
                }
                return true;
            }
            ShowNotify(msg);
            // The in-game-join flag is cleared on every failure, so the next successful reply goes
            // through makeRoom unless something sets the flag again.
            QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.isInGameToJoin = false;
            return false;
        }

        private void ShowNotify(FishStructs.IntoGameRespone msg)
        {
			// Flags with no matching case, for example -3, reach the default branch. That branch
			// only hides the wait window, and no other branch here hides it.
			ErrorType errorType = (ErrorType)msg.intoroom_flag;
			switch (errorType)
			{
			case ErrorType.CoinLimit:
				// Two-button dialogs first set their buttons on the shared MessageNotify instance
				// and then call showNotify. The amount shown in this dialog is msg.maxscore,
				// formatted by formateMoney.
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(10500018), GoAlnonix);
				MessageNotify.Instance.showNotify(string.Format(LanguageManager.getValueEx(10270018), GlobalTool.formateMoney(msg.maxscore, GlobalTool.FormateMoneyType.TypeFloatW)), string.Empty, false, true);
				break;
			case ErrorType.NoChance:
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(11000036), null);
				break;
			case ErrorType.SeatDisable:
			{
				// The retry closure captures msg, so dismissing the message calls joinGame again
				// with the same room id.
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(11000037), delegate()
				{
					QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.joinGame(msg.room_id);
				});
				break;
			}
			case ErrorType.DiamondLimit:
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10190025), null);
				break;
			case ErrorType.LackOfTicket:
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2055), null);
				break;
			case ErrorType.LevelLimit:
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(10520011), delegate()
				{
					QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.fastJoinGame();
				});
				MessageNotify.Instance.showNotify(LanguageManager.getValueEx(11000124), string.Empty, false, true);
				break;
			case ErrorType.VipLimit:
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(10500018), GoAlnonix);
				MessageNotify.Instance.showNotify(LanguageManager.getValueEx(11000040), string.Empty, false, true);
				break;
			case ErrorType.RoomUnOpen:
				MessageNotify.Instance.showMessageNotify(string.Format(LanguageManager.getValueEx(11000002)), null);
				break;
			case ErrorType.LackOfItem:
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
				MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(10520011), delegate()
				{
					QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.fastJoinGame();
				});
				MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10500053), string.Empty, false, true);
				break;
			case ErrorType.TooManyCoin:
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(11000003), null);
				break;
			default:
				WaitWindow.Instance.hide();
				break;
			}
        }

        public void makeRoom(FishStructs.IntoGameRespone msg)
        {
            // Sets the room id on the shared DataGame room and then adds each user that getuser
            // converts. Null entries in userdata are skipped.
            IRoomInfo proom = DataModule<DataGame>.Instance.room;
            proom.roomId = msg.room_id;
            int count = msg.userdata.Count;
            for (int i = 0; i < count; i++)
            {
                RoomUser user = getuser(msg.userdata[i]);
                if (user != null)
                {
                    proom.addUser(user);
                }
            }
        }

        private void GoAlnonix()
        {
            QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.GoCharge();
        }

        private RoomUser getuser(FishStructs.GameUserData userData)
        {
            if (userData == null)
            {
                return null;
            }
            RoomUser roomUser = new RoomUser();
            roomUser.uin = userData.uin;
            roomUser.name = userData.name;
            // seatid is cast to int before the mapping, and UserSeat.Unknow is passed as the
            // fallback value.
            roomUser.seat = EnumTool.GetEnumValue((int)userData.seatid, UserSeat.Unknow);
            roomUser.coin = userData.bullet;
            roomUser.score = userData.score;
            roomUser.gunid = userData.gunid;
            // Other players get only the fields carried by the packet. The local player, matched
            // by uin, also gets level, VIP level, gun type and gun skin from local data.
            if (userData.uin != DataModule<DataUser>.Instance.uin)
            {
                return roomUser;
            }
            roomUser.userLevel = DataModule<DataUser>.Instance.level;
            roomUser.vipLevel = DataModule<DataUser>.Instance.vipLevel;
            roomUser.gunType = EnumTool.GetEnumValue(userData.gunid, SeatGunType.Normal);
            roomUser.gunSkinType = DataModule<DataProps>.Instance.GetSelfSeatGunSkinType();
            return roomUser;
        }

        /// <summary>
        /// These values match intoroom_flag: 1 is success, and each negative code selects a branch
        /// of ShowNotify.
        /// </summary>
        public enum ErrorType
        {
            Succ = 1,
            CoinLimit = -1,
            NoChance = -2,
            SeatDisable = -4,
            DiamondLimit = -5,
            LackOfTicket = -6,
            LevelLimit = -7,
            VipLimit = -8,
            RoomUnOpen = -9,
            LackOfItem = -10,
            TooManyCoin = -11
        }
    }
}
