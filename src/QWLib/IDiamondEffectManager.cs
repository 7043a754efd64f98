/*
 * Plays a diamond effect for a given number between two points, using a named prefab.
 */
using UnityEngine;
namespace QWLib
{
  
    public interface IDiamondEffectManager
    {
        void PlayEffect(Vector3 from, Vector3 to, uint num, string prefab);    
    }
}
