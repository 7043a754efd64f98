/*
 * Fish registry for the current scene. It offers id lookup and removal, lookup by a target string,
 * and circle, full-screen and two-point area queries. The area queries write into a list the
 * caller passes by ref, and a layer check reports whether any fish is in an area.
 */
using QWData;
using System.Collections.Generic;
using UnityEngine;

public interface IGameFishMgr
{
    void changeScene();

    void removeFish(uint fishid);

    IGameFish getFish(uint id, bool remove = false);

    List<IGameFish> getTypeFishes(string target);

    /// <summary>
    /// 查询圆形范围内的鱼，自动待处理的可点击的鱼（交互鱼）
    /// </summary>
    /// <param name="pos">圆心</param>
    /// <param name="fRadius">半径</param>
    void getInCircleFish(ref List<GameFish> outfishList, Vector3 pos, float fRadius);
    void getInFullscreenFish(ref List<GameFish> outfishList);

    void getInAreaFish(ref List<GameFish> outfishList, Vector3 pt1, Vector3 pt2);

    bool FishIsInArea(int layer);
}
