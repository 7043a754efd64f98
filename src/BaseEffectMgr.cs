/*
 * Turns a prefab name into a pooled effect object under _resPath, makes sure it carries a
 * BaseEffect component, sets it up with this manager's transform and sorting data, and plays it.
 * Each public playEffect starts a coroutine that fetches the effect through getEffect and passes
 * its arguments to the matching BaseEffect.play overload. Subclasses set _resPath, for example in
 * onAwake, before any effect is requested. They may also override getClassName to change which
 * component is looked up.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections;
using QWLib;
using UnityEngine;




public class BaseEffectMgr : QWMonoBehaviour, IBaseEffectMgr
{
    private int _order;

    /// <summary>
    /// Last sorting layer read from a UIDepth; it keeps its old value when the component is absent.
    /// </summary>
    private UIDepth.SortingLayerName _sortLayer;

    /// <summary>
    /// Re-reads UIDepth on every get and refreshes _order as a side effect, so callers must read
    /// this before reading _order.
    /// </summary>
    private UIDepth.SortingLayerName sortLayer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            var ui = _transform.GetComponent<UIDepth>();
            if (ui != null)
            {
                _sortLayer = ui.sortLayerNameKey;
                _order = ui.order;
            }
            return _sortLayer;
        }
    }

    protected string _resPath;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual string getClassName(string prefab)
    {
        return string.Format("{0}Effect", prefab);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected GameObject loadEffect(string prefab)
    {
        if (string.IsNullOrEmpty(prefab)) return null;
        string path = PathTool.Combine(_resPath, prefab);
        var go = PoolManager.Instance.getGameObject(path, 20);
        return go;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected BaseEffect getEffect(string prefab)
    {
        var go = loadEffect(prefab);
        if (go == null) return null;
        string className = getClassName(prefab);
        if (string.IsNullOrEmpty(className))
        {
            return null;
        }
        go.SetActive(true);

        // Looks up an existing component by name first, and adds one through Type.GetType only
        // when none is attached.
        BaseEffect ret = go.GetComponent(className) as BaseEffect;
        if (ret == null)
        {
            ret = go.AddComponent(Type.GetType(className)) as BaseEffect;
        }

        if (ret == null)
        {
            Debug.LogError(className);
            return null;
        }

        // C# evaluates arguments left to right, so sortLayer runs first and the _order passed here
        // is the value it just read.
        ret.init(_transform, sortLayer, _order);
        return ret;
    }

    // 或则generic的版本
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected T getEffect<T>(string prefab) where T : BaseEffect
    {
        var go = loadEffect(prefab);
        if (go == null)
        {
            return null;
        }
        go.SetActive(true);
        var effect = go.GetComponent<T>();
        if (effect == null)
        {
            effect = go.AddComponent<T>();
        }
        effect.init(_transform, sortLayer, _order);
        return effect;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void playEffect(Vector3 pos, uint uin, int score, string prefab)
    {
        // StartCoroutine runs the routine up to its first yield at once, so the effect is fetched
        // and played within this call.
        StartCoroutine(playEffectProcByUin(pos, uin, score, prefab));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private IEnumerator playEffectProcByUin(Vector3 pos, uint uin, int score, string prefab)
    {
        BaseEffect effect = getEffect(prefab);
        if (!Extension.IsNullOrDestroyed(effect))
        {
            effect.play(pos, uin, score);
        }
        yield return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void playEffect(Vector3 from, Vector3 to, string prefab)
    {
        StartCoroutine(playEffectProcByPos(from, to, prefab));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IEnumerator playEffectProcByPos(Vector3 from, Vector3 to, string prefab)
    {
        BaseEffect effect = getEffect(prefab);
        if (!Extension.IsNullOrDestroyed(effect))
        {
            effect.play(from, to);
        }
        yield return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void playEffect(Vector3 pos, uint uin, int score, string prefab, bool isShowFishName)
    {
        StartCoroutine(playEffectProcByUin(pos, uin, score, prefab, isShowFishName));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IEnumerator playEffectProcByUin(Vector3 pos, uint uin, int score, string prefab, bool isShowFishName)
    {
        BaseEffect effect = getEffect(prefab);
        if (!Extension.IsNullOrDestroyed(effect))
        {
            effect.play(pos, uin, score, isShowFishName);
        }
        yield return null;
    }
}
