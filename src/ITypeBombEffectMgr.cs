/*
 * Type bomb effect from a centre position and a list of other positions.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ITypeBombEffectMgr
{
    void play(Vector3 position, List<Vector3> positionsList);
}
