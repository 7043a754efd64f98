/*
 * Main panel contract exposing the lottery point position.
 */
using UnityEngine;

public interface IGameMainPanel
{
    Vector3 LotteryPoint { get; }
}
