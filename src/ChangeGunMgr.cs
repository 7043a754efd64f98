   /*
    * Picks a gun for the local player from the room data (next or previous relative to the current
    * gun, or the room's min or max gun) and asks for the switch by sending a change-gun packet.
    * Each chooser returns true only when a gun was found and the request sent.
    */
   using LanvoVex;
   using QWLib;
   using QWData;
   using QWPacket;

public class ChangeGunMgr
{
   public static void changeGun(int gunId)
   {
      ReqChangeGun packet = new ReqChangeGun();
      // The int id is cast to uint, so a negative id would wrap to a large value.
      packet.send((uint)gunId);
   }

   public static bool changeNextGun()
   {
      IRoomUser self = DataGame.Instance.room.getSelf();
      // Next and previous depend on the player's current gun, so with no live self nothing is sent
      // and false is returned; min and max skip this check.
      if (!self.IsNullOrDestroyed())
      {
         var gun = DataGame.Instance.room.getSelfNextGun(self.curGun);
         if (gun != null)
         {
            changeGun(gun.Gun_ID);
            return true;
         }
      }
      return false;
   }

   public static bool changePreGun()
   {
      IRoomUser self = DataGame.Instance.room.getSelf();
      if (!self.IsNullOrDestroyed())
      {
         var gun = DataGame.Instance.room.getSelfPreGun(self.curGun);
         if (gun != null)
         {
            changeGun(gun.Gun_ID);
            return true;
         }
      }
      return false;
   }

   public static bool changeMinGun()
   {
      var gun = DataGame.Instance.room.getSelfMinGun();
      if (gun != null)
      {
         changeGun(gun.Gun_ID);
         return true;
      }
      return false;
   }

   public static bool changeMaxGun()
   {
      var gun = DataGame.Instance.room.getSelfMaxGun();
      if (gun != null)
      {
         changeGun(gun.Gun_ID);
         return true;
      }
      return false;
   }
}
