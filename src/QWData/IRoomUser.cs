/*
 * Contract for one player in a room: seat, identity, coin, score, diamond, levels, current gun and
 * skin, and fish-lock state. Shooting is split into canShoot and shoot, and addBalance returns a
 * uint next to the curBalance reading.
 */
using LitJson;
using LanvoVex;

namespace QWData {
    public interface IRoomUser {
        UserSeat seat { get; set; }
        bool isSelf { get; }
        uint uin { get; }
        uint coin { get; set; }
        uint score { get; set; }
        string name { get; }
        uint diamond { get; set; }
        uint gunid { get; set; }
        SeatGunType gunType { get; set; }
        SeatGunSkinType gunSkinType { get; set; }
        uint userLevel { get; set; }
        uint vipLevel { get; set; }
        tDictGun curGun { get; }
        bool canShoot();
        int shoot();
        uint addBalance(uint amount);
        uint curBalance { get; }
        uint userLottery { get; }
        uint lockFishId { get; set; }
        bool isLocking { get; set; }
        UserGunSkin gunSKin { get; }
        bool showGunButton { get; set; }
        bool isLeft { get; set; }
    }
}
