/*
 * Item fly effects, played by item type and count or by card colour.
 */
using UnityEngine;
using QWData;

public interface IGetItemEffectMgr : IBaseEffectMgr
{
    void playEffect(Vector3 from, Vector3 to, int typeId, int num);

    void playCardColorEffect(Vector3 from, Vector3 to, ColorEnum color, int num);
}
