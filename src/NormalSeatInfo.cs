/*
 * After the base score display, checks whether the local user's balance has reached the current
 * room's higherRoomGold threshold. If so, it stops auto-fire and offers a move up one room level,
 * LOW to MIDDLE or MIDDLE to HIGH. Every button callback sets DataGame.hasShowTooMuchMoney, which
 * stops the prompt from appearing again. When the FORCE_SWITCH_ROOM switch is on, a single confirm
 * button joins the higher room. Otherwise, confirm keeps the player in place and cancel moves
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using QWData;
using QWLib;
using DG.Tweening;

public class NormalSeatInfo : BaseSeatInfo
{
    public override void showUserScore(QWData.IRoomUser user = null)
    {
        base.showUserScore(user);

        if (user == null)
        {
            return;
        }

        if (user.isSelf == false)
        {
            return;
        }

        var roomId = DataModule<DataGame>.Instance.room.roomId;
        var roomInfo = DataModule<DataRoomList>.Instance.getRoomInfo(roomId);
        if (roomInfo.IsNullOrDestroyed())
        {
            return;
        }

        if (DataModule<DataGame>.Instance.hasShowTooMuchMoney)
        {
            return;
        }

        // A threshold of zero or less turns the prompt off for this room.
        if (roomInfo.higherRoomGold <= 0)
        {
            return;
        }

        // Example: with higherRoomGold 5000, a balance of 4999 returns here, while a balance of
        // 5000 goes on to the prompt.
        if ((long)(ulong)user.curBalance < roomInfo.higherRoomGold)
        {
            return;
        }

        QWLib.ControllerBase<GameController>.Instance.inputMgr.autoFire = false;

        ShowTooMuchMoney(roomInfo.level);
    }

    private void ShowTooMuchMoney(QWData.NORMAL_ROOMLEVEL level)
    {
        string tip = string.Empty;
        string btnTxt = string.Empty;
        QWData.RoomItem nextRoomItem = null;

        // Only LOW and MIDDLE have a next level. Any other level leaves nextRoomItem null, and the
        // method returns at the check below without showing anything.
        if (level == QWData.NORMAL_ROOMLEVEL.LOW)
        {
            nextRoomItem = QWData.DataModule<QWData.DataRoomList>.Instance.GetNormalItem(QWData.NORMAL_ROOMLEVEL.MIDDLE);
            tip = QWLib.LanguageManager.getValueEx(11000026);
            btnTxt = QWLib.LanguageManager.getValueEx(11000028);
        }
        else if (level == QWData.NORMAL_ROOMLEVEL.MIDDLE)
        {
            nextRoomItem = QWData.DataModule<QWData.DataRoomList>.Instance.GetNormalItem(QWData.NORMAL_ROOMLEVEL.HIGH);
            tip = QWLib.LanguageManager.getValueEx(11000027);
            btnTxt = QWLib.LanguageManager.getValueEx(11000029);
        }

        if (nextRoomItem.IsNullOrDestroyed())
        {
            return;
        }

        // In forced mode, only the confirm button is set. It carries the next-room text and joins
        // that room.
        if (QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag(SwitchDefine.FORCE_SWITCH_ROOM, false))
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, btnTxt, () =>
            {
                QWData.DataModule<QWData.DataGame>.Instance.hasShowTooMuchMoney = true;
                QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.joinGame(nextRoomItem.id);
            });
        }
        else
        {
            // In optional mode, confirm only marks the prompt as shown, so the player stays. The
            // cancel button carries the next-room text and joins.
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, QWLib.LanguageManager.getValueEx(2012), () =>
            {
                QWData.DataModule<QWData.DataGame>.Instance.hasShowTooMuchMoney = true;
            });

            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, btnTxt, () =>
            {
                QWData.DataModule<QWData.DataGame>.Instance.hasShowTooMuchMoney = true;
                QWLib.MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.joinGame(nextRoomItem.id);
            });
        }

        // By this point, tip always holds LOW or MIDDLE text, because other levels returned
        // earlier.
        MessageNotify.Instance.showNotify(tip, string.Empty, false, false);
    }
}
