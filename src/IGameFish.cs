/*
 * Contract for a fish in play. It covers identity and data, reactions to being caught by shot,
 * torpedo or item, position, lock point and colliders.
 */
using QWData;
using UnityEngine;

public interface IGameFish
{
    DataFish data
    {
        get;
    }

    uint id
    {
        get;
    }

    FishType fishType
    {
        get;
        // Writable, so callers can reassign the type after init.
        set;
    }

    void init(DataFish data);

    bool isDead { get; }

    void onCatch(uint uin, uint score, int gunLevel);

    void onCatchByTorpedo(uint uin, uint score, int gunLevel);

    void onItemCatched(uint uin, int itemTypeId, int num);

    Vector3 position { get; }
    GameFish FishObj { get; }
    void EnableAnmator(bool flag);
    /// <summary>
    /// 小鱼飞向大鱼的触发点
    /// 触发点相对于大鱼的局部坐标
    /// </summary>
    Vector3 lockPoint { get; }

    Collider2D[] Colliders { get; }
}
