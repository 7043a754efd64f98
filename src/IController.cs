/*
 * Scene controller contract exposing the next scene, a coin transform and its window manager.
 */
using QWLib;
using UnityEngine;

public interface IController
{
    SCENE nextScene { get; }
    Transform CoinTrans { get; }

    IWindowManager windowMgr { get; }
}
