using System.Collections.Generic;

namespace QWData
{
    /// <summary>
    /// Configuration for one extra game entry, with its display, switches and entry conditions.
    /// </summary>
    public class ExtraGameInfo
    {
        public int      GameId;                     //游戏id
        public GameTypeEnum     GameType;           //游戏类型
        /// <summary>
        /// Name, slogan and notice are int values, not text.
        /// </summary>
        public int      GameName;                   //游戏名称
        public string   GameIcon;                   //游戏图标
        public string   GameTag;                    //游戏标签
        public string   GameFunptr;                 //游戏页面类名
        public int      IsOpen;                     //开放功能
        public int      GameSwitch;                 //游戏开关
        public int      GamePos;                    //游戏显示位置
        public int      GameSlogan;                 //温馨提示
        public int      GameNotice;                 //游戏公告
        public int      ConditionVip;               //开始条件-VIP
        public int      ConditionLevel;             //开始条件-等级
        private List<CurrencyData>     _costList = new List<CurrencyData>();   //开始消耗
        private List<CurrencyData>     _conditionList = new List<CurrencyData>();   //开放条件
        /// <summary>
        /// Returns the stored list itself, so callers can change its contents.
        /// </summary>
        public List<CurrencyData> CostList
        {
            get { return _costList; }
        }

        public List<CurrencyData> ConditionList
        {
            get { return _conditionList; }
        }
    }
}
