/*
 * Base for effects that attach under a parent with a sorting layer and order, show themselves when
 * played and hide after a fixed delay. Every play overload here ignores its arguments and calls
 * onPlay, which activates the object and schedules hide after duritation seconds. hide deactivates
 * the object and returns it to the pool manager. Subclasses override play to use the arguments and
 * hide to change the teardown.
 */
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;

public class BaseEffect : QWMonoBehaviour
{
    [SerializeField]
    public float duritation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void init(Transform parent, UIDepth.SortingLayerName sortLayer, int order)
    {
        UITools.addChild(parent, base.gameObject, true);
        UITools.setDepth(base.gameObject, sortLayer, order);
    }

    [Beebyte.Obfuscator.SkipRename]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void hide()
    {
        // Stops any other pending Invoke on this behaviour, so nothing scheduled fires after the
        // object is back in the pool.
        if (base.IsInvoking())
        {
            base.CancelInvoke();
        }
        base.gameObject.SetActive(false);
        MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(base.gameObject, 0f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void play(Vector3 pos, uint uin, int score)
    {
        onPlay();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void play(Vector3 pos, uint uin, int score, bool isShowFishName)
    {
        onPlay();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void play(Vector3 from, Vector3 to, object parm = null)
    {
        onPlay();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void play(Vector3 pos, object parm = null)
    {
        onPlay();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void play(uint uin, int score, int gunLevel)
    {
        onPlay();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void play(ISeatInfo seatInfo)
    {
        onPlay();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void onPlay()
    {
        // Cancelling first means replaying a running effect restarts the countdown. Otherwise the
        // earlier hide would cut the new play short. CancelInvoke drops every pending Invoke on
        // this behaviour, not only hide.
        if (base.IsInvoking())
        {
            base.CancelInvoke();
        }
        base.Invoke("hide", duritation);
        base.gameObject.SetActive(true);
    }
}
