/*
 * Contract for a game room: its id and RoomType, users looked up by uin or by seat, users joining
 * and leaving, and the local player's gun choices. Those choices step to the next or previous
 * tDictGun, give the minimum or maximum, or are capped by a gun level. It also stores one seat gun
 * skin per uin.
 */
using System.Collections.Generic;
using LitJson;
using QWLib;

namespace QWData {
    public interface IRoomInfo {
        uint roomId { get; set; }
        bool isMatch { get; }
        RoomType roomType { get; }
        IRoomUser getUserByUin(uint uin);
        IRoomUser getUserBySeat(UserSeat seatid);
        IRoomUser getSelf();
        void addUser(RoomUser user);
        void userLeave(uint uin);
        bool showLottery { get; }

        LanvoVex.tDictGun getSelfNextGun(LanvoVex.tDictGun gun);

        LanvoVex.tDictGun getSelfPreGun(LanvoVex.tDictGun gun);

        LanvoVex.tDictGun getSelfMinGun();

        LanvoVex.tDictGun getSelfMaxGun();
        LanvoVex.tDictGun getSelfLimitMaxGun(int theGunLevel);
        List<LanvoVex.tDictGun> getSelfLimitGun(int theGunLevel);

        void AddUserEquip(uint uin, SeatGunSkinType type);

        SeatGunSkinType GetUserEquip(uint uin);
    }
}
