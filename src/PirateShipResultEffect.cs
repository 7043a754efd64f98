/*
 * Fills the pirate ship result panel from a card-ship reward: onAwake caches the gold text, hand
 * name, reward multiplier and four card icons, and play writes the score, sets each icon sprite
 * from the card's suit and looks up the hand name from its type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using QWData;
using QWLib;

public class PirateShipResultEffect : BaseEffect
{
    private Text _numberCount;
    private QWText _pokerName;
    private QWText _pokerRewardNum;
    private List<Image> _pokerIconList = new List<Image>();

    protected override void onAwake()
    {
        base.onAwake();

        _numberCount = _transform.FindChild<QWText>("Result/Number/Gold");
        _pokerName = _transform.FindChild<QWText>("Result/PokerIcon/IconText");
        _pokerRewardNum = _transform.FindChild<QWText>("Result/PokerIcon/Text");

        // Icons are found under the names Icon1 to Icon4, in order, so list index 0 matches the
        // first card.
        for(var i =1;i <= 4;i++)
        {
             _pokerIconList.Add(_transform.FindChild<Image>("Result/PokerIcon/Icon/Icon"+i)); //icon
        }
    }

    public void play(CardShipRewardInfo reward)
    {
        onPlay();
        _numberCount.text = reward.Score.ToString();

        // The loop runs over the four icons and reads CardList at the same index, so the reward
        // must carry at least four cards.
        for (var i = 0; i < _pokerIconList.Count; i++)
        {
            var iconName = string.Empty;
            switch (reward.CardList[i].Color)
            {
                case ColorEnum.Diamond:
                    iconName = "Fish_306Icom_1";
                    break;
                case ColorEnum.Club:
                    iconName = "Fish_306Icom_2";
                    break;
                case ColorEnum.Heart:
                    iconName = "Fish_306Icom_3";
                    break;
                case ColorEnum.Spade:
                    iconName = "Fish_306Icom_4";
                    break;
            }
            ImageEx.setPic(_pokerIconList[i], "Atlas/PirateTreasureShip/Fish_306Icom", iconName);
        }

        int nameId;
        switch (reward.CardType)
        {
            case CardTypeEnum.Pairs:
                nameId = 11020019;
                break;
            case CardTypeEnum.Three:
                nameId = 11020020;
                break;
            case CardTypeEnum.TwoPairs:
                nameId = 11020021;
                break;
            case CardTypeEnum.Straight:
                nameId = 11020022;
                break;
            case CardTypeEnum.Flush:
                nameId = 11020023;
                break;
            // Any other hand type uses text id 0.
            default:
                nameId = 0;
                break;
        }
        _pokerName.text = LanguageManager.getValueEx(nameId);               //底下的文字
        // A RewardNum of 5 shows as x5.
        _pokerRewardNum.text = "x" + reward.RewardNum;
    }
}
