/*
 * Spawns coin effects from the base manager's pool and lays them out in a grid centred on a start
 * point, with spacing set by coinSpaceX and coinSpaceY. Each coin is played toward a target.
 * Callers either give the grid's columns and rows directly, or give a score and gun level whose
 * quotient getCoinRect turns into a grid shape. getStartPosition finds the top-left coin, and
 * getPosition steps right by coinSpaceX per column and down by coinSpaceY per row.
 */
using UnityEngine;
using QWLib;
using System.Collections;
using System.Collections.Generic;
using QWData;


public class GameCoinEffectMgr : BaseEffectMgr, IGameCoinEffectMgr{

    /// <summary>
    /// Distances between neighbouring coins in the grid, used both to centre the grid and to place
    /// each coin.
    /// </summary>
    public float coinSpaceX;
    public float coinSpaceY;

    protected override void onAwake()
    {
        base.onAwake ();
        _resPath = "GameScene/CoinEffect/";    
    }

    /// <summary>
    /// The grid is centred on Vector3.zero rather than a caller-given origin, and horizon and
    /// vertical become the column and row counts.
    /// </summary>
    public void playEffect(Vector3 to, int horizon, int vertical, string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
        {
            return ;
        }
        PlayEffectByRowAndCol(Vector3.zero, to, horizon, vertical, prefab);
    }

    public void PlayEffectByRowAndCol(Vector3 from, Vector3 to, int col, int row, string prefab)
    {
        Vector3 startPos = getStartPosition(col, row, from);
        for (int indexX = 0; indexX < col; indexX++)
        {
            for (int indexY = 0; indexY < row; indexY++)
            {
                Vector3 pos = getPosition(startPos, indexX, indexY);
                CoinEffect effect = getEffect<CoinEffect>(prefab);
                if (effect == null)
                {
                    continue;
                }
                // Moving each new coin to the last sibling draws it above coins spawned earlier.
                effect.transform.SetAsLastSibling();
                effect.play(pos, to, indexX * 0.1f);
            }
        }
    }
	
    /// <summary>
    /// Only a non-empty prefab is replaced: the gold coin is used when uin matches the current
    /// user's uin, and silver otherwise.
    /// </summary>
    public void SetPrefab(uint uin, ref string prefab)
    {
        if (!prefab.IsNullOrEmpty())
        {
            prefab = uin == DataModule<DataUser>.Instance.uin ? "GoldCoin5" : "SilverCoin5";
        }
    }

    public void playEffect(Vector3 from, Vector3 to, int score, int gunLevel, string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
        {
            return ;
        }
        // The grid size comes from score divided by gunLevel using integer division, so gunLevel
        // must be nonzero or the division throws.
        create(from, to, (score / gunLevel), prefab);
	}

    /// <summary>
    /// Coroutine form of create that walks row by row and yields after each coin, so the coins
    /// appear one per frame.
    /// </summary>
    IEnumerator createProc(Vector3 from, Vector3 to, int num, string prefab)
    {
        Vector2 rect = getCoinRect(num);
        Vector3 startPos = getStartPosition((int)rect.x, (int)rect.y, from);
        for (int indexY = 0; indexY < rect.y; indexY++)
        {
            for (int indexX = 0; indexX < rect.x; indexX++)
            {
                Vector3 pos = getPosition(startPos, indexX, indexY);
                CoinEffect effect = getEffect<CoinEffect>(prefab);
                if (effect == null)
                {
                    continue;
                }
                effect.play(pos, to, indexX * 0.1f);
                yield return null;
            }    
        }
    }

    private void create(Vector3 from, Vector3 to, int num, string prefab)
    {   
        Vector2 rect = getCoinRect(num);
        Vector3 startPos = getStartPosition((int)rect.x, (int)rect.y, from);
        for (int indexX = 0; indexX < rect.x; indexX++)
        {
            for (int indexY = 0; indexY < rect.y; indexY++)
            {
                Vector3 pos = getPosition(startPos, indexX, indexY);
                CoinEffect effect = getEffect<CoinEffect>(prefab);
                if (effect == null)
                {
                    continue;
                }
                effect.transform.SetAsLastSibling();
                effect.play(pos, to, indexX * 0.1f);
            }
        }
    }
    /// <summary>
    /// Maps a coin count to columns (x) and rows (y). For example, 5 gives 2 by 1, 9 gives 4 by 2,
    /// 25 gives 2 by 1, 60 gives 6 by 2, and anything over 80 gives 10 by 3. Counts of 0 or 1 give
    /// zero columns, so nothing spawns.
    /// </summary>
    Vector2 getCoinRect(int num)
    {
        int horizon = 0;
        int vertical = 0;
        if (num < 9)
        {
            vertical = 1;
            horizon = num / 2;
        }else if (num == 9)
        {
            vertical = 2;
            horizon = num / 2;
        }else if (num < 40)
        {
            vertical = 1;
            horizon = num / 10;
        }else if (num <= 80)
        {
            vertical = 2;
            horizon = num / 10;
        }else
        {
            vertical = 3;
            horizon = 10;
        }
        return new Vector2(horizon, vertical);
    }

    Vector3 getPosition(Vector3 from, int indexX, int indexY)
    {
        float posX = from.x + indexX * coinSpaceX;
        float posY = from.y - indexY * coinSpaceY;
        float posZ = from.z;
        return new Vector3(posX, posY, posZ);
    }

    /// <summary>
    /// Offsets pos by half the grid's extent so the grid is centred on it. For example, 3 columns
    /// shift x left by one spacing and 4 columns shift it by 1.5 spacings. z is always 0 here,
    /// whatever pos.z is.
    /// </summary>
    Vector3 getStartPosition(int horizon, int vertical, Vector3 pos)
    {
        float posX = 0;
        float posY = 0;
        float posZ = 0;
        if (horizon % 2 != 0)
        {
           posX = pos.x - (horizon - 1) / 2 * coinSpaceX;
        }else{
           posX = pos.x - (horizon / 2 - 0.5f) * coinSpaceX;   
        }
        if (vertical % 2 != 0)
        {
            posY = pos.y + (vertical - 1) / 2 * coinSpaceY;
        }
        else
        {
            posY = pos.y + (vertical / 2 - 0.5f) * coinSpaceY;
        }

        return new Vector3(posX, posY, posZ);
    }
}
