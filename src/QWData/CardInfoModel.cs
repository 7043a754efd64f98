using FishStructs;

namespace QWData
{
    /// <summary>
    /// 卡牌信息
    /// </summary>
    public class CardInfoModel
    {
        /// <summary>
        /// 牌面
        /// </summary>
        public int       Index;
        
        /// <summary>
        /// 花色
        /// </summary>
        public ColorEnum Color;

        /// <summary>
        /// 数字
        /// </summary>
        public int       Num;
    }
}
