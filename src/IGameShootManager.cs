/*
 * Shooting contract: game init, shoot and catch requests, lockFishId defaulting to 0, and the last
 * shoot time.
 */
using UnityEngine;

public interface IGameShootManager
{
    void initGame();

    void reqCatch(Vector3 point, uint order, uint lockFishId = 0);

    GameShootManager.RESULT reqShoot();

    long lastShootTime { get; set; }
}
