/*
 * Holds one group's red dot state: a RedDotItem per type, plus the set of types currently counted
 * as showing, which alone decides whether the group shows a dot.
 */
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
            if (!_dataDict.ContainsKey(type))
            {
                _dataDict[type] = new RedDotItem();
            }
            else
            {
                // An existing type with unchanged show is skipped entirely, keeping its old number
                // and clearFlag: setData(5, true, 3) then setData(5, true, 7) leaves number at 3.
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

            // clearFlag is sticky: once true, later setData calls cannot set it back to false.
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
                // A switch of 0 counts the type unconditionally; otherwise it counts only while
                // DataSwitch reports that switch on.
                if ((int)item == 0)
                {
                    _countedTypes.Add(type);
                }
                else if (DataModule<DataSwitch>.Instance.SwitchFlag(item, false))
                {
                    _countedTypes.Add(type);
                }
            }
            else
            {
                // A type counts once however often it is shown, and a hide of a type that was not
                // counted changes nothing.
                _countedTypes.Remove(type);
            }
        }

        // 返回该领域是否有红点
        public bool isShowGroupRedDot()
        {
            if (_countedTypes.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
