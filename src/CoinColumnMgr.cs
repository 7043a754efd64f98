/*
 * Keeps up to four coin columns per seat, newest first, and lays them out side by side from the
 * seat's column point. playEffect takes a pooled effect, gives it the seat's next sprite, places
 * it, inserts it and starts it; the effect calls removeEffect from its own hide. The lists and the
 * image toggles are kept per seat and reset by clear.
 */
using System;
using System.Collections.Generic;
using QWData;
using QWLib;
using UnityEngine;

public class CoinColumnMgr : BaseEffectMgr, ICoinColumnMgr
{
    /// <summary>
    /// 各个位置的列
    /// </summary>
    private Dictionary<UserSeat, List<CoinColumnEffect>> coinColumnsDict = new Dictionary<UserSeat, List<CoinColumnEffect>>();
    private Dictionary<UserSeat, bool> _imageDict = new Dictionary<UserSeat, bool>();

    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/CoinColumn/";
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    public void playEffect(uint uin,int score,int gunLevel)
    {
        // Nothing is shown for a non-positive score, an unknown user or a seat without seat info.
        if(score <= 0)
        {
            return;
        }
        IRoomUser user = DataModule<DataGame>.Instance.room.getUserByUin(uin);
        if(user == null)
        {
            return;
        }
        ISeatInfo seatInfo = GameController.getUserSeat(user.seat);
        if(seatInfo == null)
        {
            return;
        }

        CoinColumnEffect effect = getEffect<CoinColumnEffect>("CoinColumnEffect"); 
        effect.setImage(getImage(user.seat));
        // Placing the effect at the column point first means the new column, at index 0, does not
        // slide when the layout moves it there.
        effect.transform.position = seatInfo.columnPoint;
        addEffect(user.seat, effect, seatInfo.columnPoint);
        effect.play(uin, score,gunLevel);
    }

    /// <summary>
    /// 添加特效
    /// </summary>
    /// <param name="seat"></param>
    /// <param name="effect"></param>
    /// <param name="position"></param>
    private void addEffect(UserSeat seat, CoinColumnEffect effect, Vector3 position)
    {
        List<CoinColumnEffect> list = getColumnList(seat);
        list.Insert(0, effect);
        // Only four columns stay per seat; inserting a fifth pushes the oldest, now at index 4,
        // back to the pool.
        if (list.Count > 4)
        {
            CoinColumnEffect last = list[4];
            list.RemoveAt(4);
            PoolManager.Instance.recycle(last.gameObject, 0f);
        }
        // Each older column steps 0.5 units further from the seat, toward negative x for left
        // seats: on a right seat four columns sit at x, x+0.5, x+1 and x+1.5.
        int offsetWight = (seat == UserSeat.leftBottom || seat == UserSeat.leftTop) ? -1 : 1;
        foreach (var item in list)
        {
            int index = list.IndexOf(item);
            Vector3 v = new Vector3(position.x + offsetWight * index * 0.5f, position.y, position.z);
            item.move(v);
        }
    }

    /// <summary>
    /// 回收特效
    /// </summary>
    public void removeEffect(UserSeat seat,CoinColumnEffect effect)
    {
        List<CoinColumnEffect> list = getColumnList(seat);
        // Columns already evicted by addEffect or by clear are not in the list, so a hide arriving
        // for them does nothing here.
        if (list.Contains(effect))
        {
            list.Remove(effect);
            effect.gameObject.SetActive(false);
            PoolManager.Instance.recycle(effect.gameObject, 0f);
        }
    }

    /// <summary>
    /// 获取pos列的信息
    /// </summary>
    private Sprite getImage(UserSeat seat)
    {
        bool left = true;
        if(_imageDict.ContainsKey(seat))
        {
            left = _imageDict[seat];
        }
        // Each call flips the seat's toggle, so columns on one seat alternate between two sprites,
        // starting with the first key.
        _imageDict[seat] = !left;
        string key;
        if(left)
        {
            key = "Image_Ratedisplay1";
        }
        else
        {
            key = "Image_Ratedisplay3";
        }
        IAtlas atlas = AtlasManager.Instance.LoadAtlas("Atlas/GameScene/Game2", false);
        if(Extension.IsNullOrDestroyed(atlas))
        {
            // With no atlas the result is null, and setImage then keeps the sprite the effect
            // already had.
            return null;
        }
        Sprite sprite = atlas.getSprite(key, "png");
        atlas.Clear();
        return sprite;
    }

    private List<CoinColumnEffect> getColumnList(UserSeat seat)
    {
        if(!coinColumnsDict.ContainsKey(seat))
        {
            coinColumnsDict[seat] = new List<CoinColumnEffect>();
        }
        List<CoinColumnEffect> list = coinColumnsDict[seat];
        if(list == null)
        {
            list = new List<CoinColumnEffect>();
        }
        return list;
    }

    /// <summary>
    /// 清理指定座位
    /// </summary>
    public void clear(UserSeat seat)
    {
        foreach (CoinColumnEffect item in getColumnList(seat))
        {
            if(item != null)
            {
                item.gameObject.SetActive(false);
                PoolManager.Instance.recycle(item.gameObject, 0f);
            }
        }
        if(_imageDict.ContainsKey(seat))
        {
            // Dropping the toggle makes the seat's next column start again with the first sprite.
            _imageDict.Remove(seat);
        }
        getColumnList(seat).Clear();
    }

    /// <summary>
    /// 全部清除
    /// </summary>
    public void clear()
    {
        // Each seat's columns are recycled and its image toggle reset before the lists are dropped.
        foreach (UserSeat seat in new List<UserSeat>(coinColumnsDict.Keys))
        {
            clear(seat);
        }
        coinColumnsDict.Clear();
    }
}
