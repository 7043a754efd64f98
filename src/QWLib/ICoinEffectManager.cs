/*
 * Coin and gold fly effects; PlayCoin overloads add a start point, then an end point, with count
 * defaulting to 0, or take a col by row grid instead.
 */
using UnityEngine;

namespace QWLib
{
    public interface ICoinEffectManager
    {
        void PlayCoin(int count = 0);
        void PlayCoin(Vector3 from, int count = 0);
        void PlayCoin(Vector3 from, Vector3 to, int count = 0);
        void PlayCoin(Vector3 from, Vector3 to, int col, int row);
        void PlayGold(int count = 0);
        void PlayCoinInGameFromUIToSelf(Vector3 from, int col, int row);
    }
}
