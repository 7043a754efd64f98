/*
 * Orders activity dictionary entries by ascending ACT_KEY, returning -1, 0 or 1 for comparison
 * sorts.
 */
using LanvoVex;
using UnityEngine;

public class ActivityTools
{
    /// <summary>
    /// 活动按tag排序的方法
    /// </summary>
    public static int sorFunc(tDictActivity a,tDictActivity b)
    {
        if (a.ACT_KEY == b.ACT_KEY) return 0;
        if (a.ACT_KEY > b.ACT_KEY) return 1;
        return -1;
    }
}
