   /*
    * Sends a seat-change request only after checks on the local seat pass. A seat must exist, its
    * gun must not be the Energy type, and the player must have no bullets of their own still in
    * the scene. A failed gun or bullet check shows a confirm notice, while a missing seat drops
    * the request silently.
    */
   using LanvoVex;
   using QWLib;
   using QWData;
   using QWPacket;

public class ChangeSeatMgr
{
   public static void changeSeat(uint roomId, uint tableId, byte seatId)
   {
      if (!canChange())
         return;
      ReqChangeSeat packet = new ReqChangeSeat();
      packet.send(roomId, tableId, seatId);
   }

   private static bool canChange()
   {
      ISeatInfo info = ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat();
      if (info.IsNullOrDestroyed())
      {
         return false;
      }
      ISeatGunMgr mgr = info.theGun;
      SeatGunType gunType = mgr.curSeatGunType;
      if (gunType == SeatGunType.Energy)
      {
         MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
         MessageNotify.Instance.showNotify(LanguageManager.getValueEx(11000022), "", false, true);
         return false;
      }
      // Counts only the local player's bullets still live in the scene.
      if (GameController.getSceneMgr().BulletMgr.getSelfCount() > 0)
      {
         MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
         MessageNotify.Instance.showNotify(LanguageManager.getValueEx(11000023), "", false, true);
         return false;
      }
      return true;
   }
}
