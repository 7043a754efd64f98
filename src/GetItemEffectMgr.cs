/*
 * Spawns effects for gained items and card suits from this manager's resource folder. playEffect
 * looks up the item's icon in backpack data by type id, then plays a "FishItem" GetItemEffect.
 * playCardColorEffect maps a card suit to a sprite name and plays a "PokerCard"
 * GetPokerCardEffect. Both methods reset the instance's scale to one before playing it.
 */
using QWLib;
using UnityEngine;
using QWData;

/// <summary>
/// 获得道具
/// </summary>
public class GetItemEffectMgr : BaseEffectMgr, IGetItemEffectMgr, IBaseEffectMgr
{
    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/Item/";
    }    

    /// <summary>
    /// 播放获得物体效果
    /// </summary>
    /// <param name="from">来源</param>
    /// <param name="to">目标</param>
    /// <param name="typeId">类型</param>
    /// <param name="num">数量</param>
    public void playEffect(Vector3 from, Vector3 to, int typeId, int num)
    {
        // 找图标
        BackpackItemInfoModel _info = DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId((uint)typeId);
        // An unknown type id logs an error and returns before any effect instance is requested.
        if (_info == null)
        {
            QWDebug.Error(string.Format("GetItemEffectMgr playEffect {0} no info",typeId));
            return;
        }

        GetItemEffect _effect = getEffect<GetItemEffect>("FishItem");

        if (_effect == null)
        {
            return;
        }

        // Scale is reset to one before each play.
        _effect.transform.localScale = Vector3.one;

        _effect.Play(from, to, _info.itemIcon, num);
    }

    #region 金币券

    /// <summary>
    /// 播放获得卡片效果
    /// </summary>
    /// <param name="from">来源</param>
    /// <param name="to">目标</param>
    /// <param name="color">花色</param>
    /// <param name="num">数量</param>
    public void playCardColorEffect(Vector3 from, Vector3 to, ColorEnum color, int num)
    {
        // Stays empty if the colour matches none of the four cases below, and is passed on as it
        // is.
        string icon = string.Empty;
        GetPokerCardEffect _effect = getEffect<GetPokerCardEffect>("PokerCard");
        if (_effect == null)
        {
            return;
        }
        _effect.transform.localScale = Vector3.one;
        // For example, Heart selects "Fish_306Icom_3" and Spade selects "Fish_306Icom_4".
        switch (color)
        {
            case ColorEnum.Spade:
                icon = "Fish_306Icom_4";
                break;
            case ColorEnum.Heart:
                icon = "Fish_306Icom_3";
                break;
            case ColorEnum.Club:
                icon = "Fish_306Icom_2";
                break;
            case ColorEnum.Diamond:
                icon = "Fish_306Icom_1";
                break;
        }
        _effect.PlayCardColor(from, to, icon, num);
    }
    #endregion
}
