/*
 * Turns a string array from the server into a ship reward: score, card type, reward count and an
 * ordered list of card colours. Until SetData succeeds, the read-only properties hold only default
 * values.
 */
using System.Collections.Generic;
using QWLib;

namespace QWData
{
    /// <summary>
    /// 开船奖励信息
    /// </summary>
    public class CardShipRewardInfo
    {
        /// <summary>
        /// 开船得分
        /// </summary>
        private int  _score;

        /// <summary>
        /// 卡牌类型
        /// </summary>
        private CardTypeEnum _cardType;

        /// <summary>
        /// 猜牌次数
        /// </summary>
        private int _rewardNum;

        /// <summary>
        /// 牌面信息列表
        /// </summary>
        private List<CardInfoModel> _cardList = new List<CardInfoModel>();

        public int Score { get { return _score; } }
        
        public CardTypeEnum CardType { get { return _cardType; } }
        
        public int RewardNum { get { return _rewardNum; } }

        public List<CardInfoModel> CardList { get { return _cardList; } }

        /// <summary>
        /// 开船奖励信息赋值
        /// data[1]:score data[2]:type:color1,color2,color3,color4,color5 data[3]:rewardNum
        /// </summary>
        public void SetData(string[] data)
        {
            // Exactly five fields are required, though only indexes 1 to 3 are read. Null or any
            // other length leaves every value unchanged.
            if (data != null && data.Length == 5)
            {
                _score = int.Parse(data[1]);
                string[] typeInfo = data[2].Split(':');
                // Example: "3:1,2,0" splits into type 3 and colours "1,2,0". Without exactly one
                // colon, the method logs and returns; the new score is kept, but RewardNum and the
                // cards are not updated.
                if (typeInfo.Length == 2)
                {
                    _cardType = (CardTypeEnum)int.Parse(typeInfo[0]);
                }
                else
                {
                    QWDebug.Error("PirateShip reward error cardTypes = " + data[2]);
                    return;
                }
                string[] colorInfo = typeInfo[1].Split(',');
                for (int i = 0; i < colorInfo.Length; i++)
                {
                    CardInfoModel info = new CardInfoModel();
                    // Index is the card's position in the colour list, so "1,2,0" gives cards 0, 1
                    // and 2.
                    info.Index = i;
                    info.Color = (ColorEnum)int.Parse(colorInfo[i]);
                    // Cards are added to the list and old ones are never removed.
                    _cardList.Add(info);
                }
                _rewardNum = int.Parse(data[3]);
            }
        }
    }
}
