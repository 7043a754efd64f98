/*
 * Holds the shooter's uin and a price, and runs the callback stored in OnCompleteAction when
 * onComplete is called.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using Beebyte.Obfuscator;

public class TorpedoBomb : QWMonoBehaviour
{
    public System.Action OnCompleteAction;
    public uint uin;
    public uint price;//鱼雷炸弹倍率

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TorpedoBomb() : base()
    {
    }

    [SkipRename]
    [MethodImpl(MethodImplOptions.NoInlining)]
    void playCoin()
    {
    }

    [SkipRename]
    [MethodImpl(MethodImplOptions.NoInlining)]
    void onComplete()
    {
        // Does nothing when no callback has been assigned.
        if (OnCompleteAction != null)
        {
            OnCompleteAction();
        }
    }
}
