/*
 * Torpedo bomb effect with an icon, user, price and a callback action.
 */
using System;
using UnityEngine;

public interface ITorpedoBombEfftMgr : IBaseEffectMgr
{
    void playEffect(string iconSpriteName, uint uin, uint price, Action action);
}
