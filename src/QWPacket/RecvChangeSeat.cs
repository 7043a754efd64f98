/*
 * Handles the server's reply to a seat change: a result of 0 broadcasts the userChgSeat event with
 * the new seat id, and any other result shows a localized notice with a single confirm button.
 */
using LanvoVex;
using QWData;
using QWLib;
using UnityEngine;

namespace QWPacket
{
    public class RecvChangeSeat : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.ChangeSeatRespone respone = new FishStructs.ChangeSeatRespone(this.msgdata);
            if (respone.result == 0)
            {
                EventSystem.SendEvent(Event_GAME.userChgSeat, respone.seatId);
            }
            else
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10250014), string.Empty, false, true);
            }
            return true;
        }
    }
}
