/*
 * Component for pooled net objects. DestroyNet hands the object back to the pool manager with zero
 * delay.
 */
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Net : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Net()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HurtFlag()
    {
    }

    [Beebyte.Obfuscator.SkipRename]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DestroyNet()
    {
        // Unlike BaseEffect.hide, this recycles without deactivating the object or cancelling
        // invokes first.
        MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(base.gameObject, 0f);
    }
}
