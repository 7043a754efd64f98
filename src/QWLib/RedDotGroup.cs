using System.Collections.Generic;
using QWData;

namespace QWLib
{
    public class RedDotItem
    {
        public int type;
        public bool show;
        public int number;
        public bool clearFlag;
    }

    public class RedDotGroupInfo
    {
        private Dictionary<int, RedDotItem> _dataDict = new Dictionary<int, RedDotItem>();
        private int _redDotCount;
        private HashSet<int> _countedTypes = new HashSet<int>();

        public RedDotItem GetDataItem(int type)
        {
            if (_dataDict.ContainsKey(type))
            {
                return _dataDict[type];
            }
            return null;
        }

        // 设置红点
        public void setData(int type, bool show, int count = 0, bool clearFlag = false)
        {
            // A new type is always stored. An existing type is only updated when show changes, so
            // repeated calls with the same show also leave count unchanged.
            if (!_dataDict.ContainsKey(type))
            {
                _dataDict[type] = new RedDotItem();
            }
            else
            {
                if (show == _dataDict[type].show)
                {
                    return;
                }
            }

            _dataDict[type].type = type;
            _dataDict[type].show = show;
            _dataDict[type].number = count;

            // 计算红点个数
            this.caculateCount(type, show);

            // Once clearFlag is true it stays true; later calls cannot clear it.
            if (_dataDict[type].clearFlag)
            {
                return;
            }
            _dataDict[type].clearFlag = clearFlag;
        }

        //计算红点个数
        private void caculateCount(int type, bool show)
        {
            if (show)
            {
                SwitchDefine item = ManagerBase<RedDotManager, IRedDotManager>.Instance.GetReddotSwitch((RedDotType)type);
                // Switch value 0 means no feature switch governs this type, so it always counts.
                if ((int)item == 0)
                {
                    if (_countedTypes.Add(type))
                    {
                        _redDotCount++;
                    }
                }
                else if (DataModule<DataSwitch>.Instance.SwitchFlag(item, false))
                {
                    if (_countedTypes.Add(type))
                    {
                        _redDotCount++;
                    }
                }
            }
            else
            {
                // A hide only decrements when the matching show of this type was counted.
                if (_countedTypes.Remove(type))
                {
                    _redDotCount--;
                }
            }
        }

        // 返回该领域是否有红点
        public bool isShowGroupRedDot()
        {
            if (_redDotCount > 0)
            {
                return true;
            }
            return false;
        }
    }
}
