/*
 * Loads the VIP dictionary rows on first use and answers lookups over them: the highest level, the
 * row for a level, and the current user's sign-in multiplier.
 */
using System.Collections.Generic;
using QWLib;
using LanvoVex;

namespace QWData
{
    public class DataVip : DataModule<DataVip>
    {
        private List<tDictVip> _vipList = new List<tDictVip>();

        private void LoadDictVip()
        {
            List<tDictVip> list = DictManager.Instance.getDictList<tDictVip>();
            // A null list keeps the empty cache, so the next lookup tries loading again.
            if (list != null)
            {
                _vipList = list;
            }
        }

        public int MaxVipLevel()
        {
            if (_vipList.Count == 0)
            {
                LoadDictVip();
            }
            int count = _vipList.Count;
            int maxLevel = 0;
            for (int i = 0; i < count; i++)
            {
                // Because the scan starts at 0, an empty table or one with only negative levels
                // returns 0.
                if (_vipList[i].VIP_LEVEL >= maxLevel)
                {
                    maxLevel = _vipList[i].VIP_LEVEL;
                }
            }
            return maxLevel;
        }

        public tDictVip GetVipData(int vipLevel)
        {
            if (_vipList.Count == 0)
            {
                LoadDictVip();
            }
            int count = _vipList.Count;
            for (int i = 0; i < count; i++)
            {
                // If levels repeat, the first matching row wins.
                if (_vipList[i].VIP_LEVEL == vipLevel)
                {
                    return _vipList[i];
                }
            }
            return null;
        }

        public float GetVipSignInPlus()
        {
            int vipLevel = (int)DataUser.Instance.vipLevel;
            tDictVip vipData = GetVipData(vipLevel);
            if (vipData == null)
            {
                return 1f;
            }
            // VIP_SIGNIN_PLUS is read as a percentage: 150 gives 1.5, and a missing row gives 1.
            return vipData.VIP_SIGNIN_PLUS / 100f;
        }
    }
}
