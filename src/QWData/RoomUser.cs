/*
 * Holds one player's state in a room: seat, identity, gun and skin, coin and score balances,
 * levels and fish-lock flags. Setting gunid loads that gun's dictionary config, and canShoot and
 * shoot use its Gun_level as the cost of a bullet. On every call, the game module's isConsumeGold
 * flag decides whether coin or score is the live balance that curBalance reports, addBalance
 * credits and shoot debits. clear resets most fields but leaves gunType, the skin and the loaded
 * gun config as they are.
 */
namespace QWData
{
    public class RoomUser : IRoomUser
    {
        private UserSeat _seat;
        private bool _isSelf;
        private uint _uin;
        private string _name;
        private uint _gunid = 0;
        private SeatGunType _gunType;
        private LanvoVex.tDictGun _curGuncConfig;
        private UserGunSkin _gunSKin;
        private uint _coin = 0;
        private uint _diamond = 0;
        private uint _score = 0;
        private uint _userLevel = 0;
        private uint _vipLevel = 0;
        private uint _lockFishId = 0;

        private bool _isLocking;

        private bool _showGunButton = true;

        private bool _isLeft = false;

        public UserSeat seat
        {
            get => _seat;
            set => _seat = value;
        }

        public bool isSelf
        {
            get => _isSelf;
        }

        public uint uin
        {
            get => _uin;
            set
            {
                _uin = value;
                // _isSelf is recomputed only here, by comparing against the local user's uin, so
                // it is meaningful only after uin has been assigned.
                _isSelf = DataModule<DataUser>.Instance.uin == _uin;
            }
        }

        public string name
        {
            get => _name;
            set => _name = value;
        }

        public uint gunid
        {
            get => _gunid;
            set
            {
                // The config is looked up only when the id changes, so assigning the current id
                // again skips the query; after clear sets _gunid to 0, any nonzero id reloads it.
                if (_gunid != value)
                {
                    _gunid = value;
                    _curGuncConfig = QWLib.ManagerBase<LanvoVex.DictManager, LanvoVex.IDictManager>.Instance.getConfigById<LanvoVex.tDictGun>(LanvoVex.tDictGun.ItemDefine.Gun_ID, value);
                }
            }
        }

        public UserGunSkin gunSKin
        {
            get => _gunSKin;
        }

        public SeatGunType gunType
        {
            get => _gunType;
            set => _gunType = value;
        }

        public SeatGunSkinType gunSkinType
        {
            // A null or destroyed skin reads as None.
            get => _gunSKin.IsNullOrDestroyed() ? SeatGunSkinType.None : _gunSKin.gunSkinType;
            set
            {
                // None drops the skin; any other value replaces it with a new UserGunSkin rather
                // than changing the existing one.
                if (value == SeatGunSkinType.None)
                {
                    _gunSKin = null;
                    return;
                }

                _gunSKin = new UserGunSkin();
                _gunSKin.gunSkinType = value;
            }
        }

        public uint coin
        {
            get => _coin;
            set => _coin = value;
        }

        public uint diamond
        {
            get => _diamond;
            set => _diamond = value;
        }

        public uint score
        {
            get => _score;
            set => _score = value;
        }

        public LanvoVex.tDictGun curGun
        {
            get => _curGuncConfig;
        }

        public uint userLevel
        {
            get => _userLevel;
            set => _userLevel = value;
        }

        public uint vipLevel
        {
            get => _vipLevel;
            set => _vipLevel = value;
        }

        public uint userLottery
        {
            // Only the local player reports the lottery value; every other seat reads 0.
            get => _isSelf ? DataModule<DataUser>.Instance.lottery : 0;
        }

        public uint curBalance
        {
            get => DataModule<DataGame>.Instance.isConsumeGold ? _coin : _score;
        }

        // 添加赢分
        public uint addBalance(uint amount)
        {
            if (DataModule<DataGame>.Instance.isConsumeGold)
                _coin += amount;
            else
                _score += amount;

            return curBalance;
        }

        // 消耗子弹
        private uint subBalance(uint amount)
        {
            if (DataModule<DataGame>.Instance.isConsumeGold)
            {
                // Clamps at zero instead of letting the unsigned value go below zero, e.g. coin 5
                // and cost 8 gives 0; through shoot, canShoot has already required balance to be
                // at least the cost.
                if (_coin > amount)
                    _coin -= amount;
                else
                    _coin = 0;
            }
            else
            {
                if (_score > amount)
                    _score -= amount;
                else
                    _score = 0;
            }

            return curBalance;
        }

        // 射击,返回子弹的倍数
        public int shoot()
        {
            // Returns 0 without touching the balance when the player cannot fire.
            if (!canShoot())
                return 0;

            // The bullet costs the gun level, e.g. level 10 with balance 25 leaves 15 and returns
            // 10.
            subBalance((uint)_curGuncConfig.Gun_level);

            return _curGuncConfig.Gun_level;
        }

        public bool canShoot()
        {
            // No config means gunid was never set or its lookup found nothing.
            if (_curGuncConfig == null)
                return false;

            // A balance equal to the gun level is enough to fire once.
            return curBalance >= _curGuncConfig.Gun_level;
        }

        public void clear()
        {
            _seat = UserSeat.Unknow;
            _isSelf = false;
            _uin = 0;
            _name = string.Empty;
            _gunid = 0;
            _coin = 0;
            _score = 0;
            lockFishId = 0;
            isLocking = false;
            showGunButton = true;
            isLeft = false;
            _userLevel = 0;
            _vipLevel = 0;
        }

        public uint lockFishId
        {
            get => _lockFishId;
            set => _lockFishId = value;
        }

        public bool isLocking
        {
            get => _isLocking;
            set => _isLocking = value;
        }

        public bool showGunButton
        {
            get => _showGunButton;
            set => _showGunButton = value;
        }
        public bool isLeft
        {
            get => _isLeft;
            set => _isLeft = value;
        }
    }
}
