/*
 * Pairs a pirate-ship notice type with a card list. The list starts empty and is exposed directly,
 * so callers fill it in place.
 */
using System.Collections.Generic;
using FishStructs;
using QWLib;

namespace QWData
{
    /// <summary>
    /// 海盗船活动通知数据
    /// </summary>
    public class PirateShipNoticeModel
    {
        /// <summary>
        /// 通知类型
        /// </summary>
        public PirateShipNoticeType NoticeType;

        private List<CardInfoModel> _cardList = new List<CardInfoModel>();
        
        public List<CardInfoModel> CardList { get { return _cardList; } } 
    }
}
