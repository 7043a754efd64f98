/*
 * Energy effects that appear between two points and disappear for a given seat.
 */
using UnityEngine;


public interface IEnergyEffectMgr : IBaseEffectMgr
{
    void appear(Vector3 from, Vector3 to);

    void disappear(ISeatInfo seatInfo);
}
