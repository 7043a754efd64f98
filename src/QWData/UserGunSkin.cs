/*
 * Stores a seat's gun skin and, each time the skin is set, derives the numeric gun id and caches
 * the matching gun config.
 */
using System;
using LanvoVex;
using QWLib;

namespace QWData
{
    public class UserGunSkin
    {
        public UserGunSkin()
        {
        }
        private SeatGunSkinType _gunSkinType;
        private tDictGun _curGuncConfig;
        private uint _gunid;

        public SeatGunSkinType gunSkinType
        {
            set {
                _gunSkinType = value;
                // The enum value itself is the gun id; a skin of value 3 loads the config with
                // Gun_ID 3, and before any set, curGun is null and gunid is 0.
                _gunid = Convert.ToUInt32(value);
                _curGuncConfig = ManagerBase<DictManager, IDictManager>.Instance.getConfigById<tDictGun>(tDictGun.ItemDefine.Gun_ID, _gunid);
            }
            get { return _gunSkinType; }
        }
        public tDictGun curGun
        {
            get { 
                return _curGuncConfig;
            }
        }
        
        public uint gunid{
            get { return _gunid; }
        }
    }
}
